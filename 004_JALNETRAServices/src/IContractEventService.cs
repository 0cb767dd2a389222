/*
 * Defines the WCF contract for contract events as DTOContractEvent, adding a lookup by contract id
 * to the usual listing, search and writes.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IContractEventService
    {
        [OperationContract]
        IEnumerable<DTOContractEvent> GetAll();

        [OperationContract]
        IEnumerable<DTOContractEvent> GetByTerm(string term, string sortBy, bool sortDirection);

        /// <summary>
        /// Takes only a contractId, with no term or sort arguments.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOContractEvent> GetContractEventByContractId(int contractId);

        [OperationContract]
        DTOContractEvent Get(int id);

        /// <summary>
        /// Unlike the void Add of the file contracts, this Add returns an int to the caller.
        /// </summary>
        [OperationContract]
        int Add(DTOContractEvent Contract);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOContractEvent Contract);

        [OperationContract]
        void Save();
    }
}
