/*
 * Declares WCF operations for contract status records, each passed as DTOContractStatus from the
 * JALNETRA.DataTransfer.ContractStatus namespace rather than the shared Contract namespace.
 */
using JALNETRA.DataTransfer.ContractStatus;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IContractStatusService
    {
        [OperationContract]
        IEnumerable<DTOContractStatus> GetAll();

        /// <summary>
        /// A bool selects sort direction and a string names the sort field; no paging arguments are
        /// taken.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOContractStatus> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOContractStatus Get(int id);

        [OperationContract]
        void Add(DTOContractStatus ContractStatus);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOContractStatus ContractStatus);

        [OperationContract]
        void Save();

    }
}
