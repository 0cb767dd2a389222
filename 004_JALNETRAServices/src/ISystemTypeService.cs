/*
 * Declares the WCF contract for system types, with reads by term or id returning DTOSystemType and
 * writes returning nothing.
 */
using JALNETRA.DataTransfer.SystemType;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ISystemTypeService
    {
        [OperationContract]
        IEnumerable<DTOSystemType> GetAll();

        [OperationContract]
        IEnumerable<DTOSystemType> GetAllActives();

        [OperationContract]
        IEnumerable<DTOSystemType> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOSystemType Get(int id);

        [OperationContract]
        void Add(DTOSystemType SystemStatus);

        /// <summary>
        /// Unlike most contracts here, Delete takes only the int id, with no user or login string.
        /// </summary>
        [OperationContract]
        void Delete(int id);

        [OperationContract]
        void Edit(DTOSystemType SystemStatus);

        [OperationContract]
        void Save();
    }
}
