/*
 * Declares the WCF contract for test status records keyed by int id, with reads returning
 * DTOTestStatus and writes returning nothing.
 */
using JALNETRA.DataTransfer.TestStatus;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ITestStatusService
    {
        [OperationContract]
        IEnumerable<DTOTestStatus> GetAll();

        [OperationContract]
        IEnumerable<DTOTestStatus> GetAllActive();

        /// <summary>
        /// sortBy is a free string, so the columns it accepts are fixed by the implementation, not
        /// by the contract.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOTestStatus> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOTestStatus Get(int id);

        [OperationContract]
        void Add(DTOTestStatus TestStatus);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOTestStatus TestStatus);

        [OperationContract]
        void Save();
    }
}
