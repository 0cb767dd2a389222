/*
 * Declares the WCF contract for system mail records, with reads, writes and a Send by int id, and
 * no Save operation.
 */
using JALNETRA.DataTransfer.SystemMail;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ISystemMailService
    {
        [OperationContract]
        IEnumerable<DTOSystemMail> GetAll();

        [OperationContract]
        IEnumerable<DTOSystemMail> GetAllActives();

        [OperationContract]
        IEnumerable<DTOSystemMail> GetByTerm(string term);

        [OperationContract]
        DTOSystemMail Get(int id);

        /// <summary>
        /// The DTOSystemMail parameter is named SystemStatus, and WCF takes the message element
        /// name from it, so renaming it breaks existing clients.
        /// </summary>
        [OperationContract]
        void Add(DTOSystemMail SystemStatus);

        [OperationContract]
        void Delete(int id);

        [OperationContract]
        void Edit(DTOSystemMail SystemStatus);

        [OperationContract]
        void Send(int id);
    }
}
