/*
 * Exposes DTOContractEventStepStatus records through WCF for listing, searching by term with sort
 * options, fetching by id and writing.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IContractEventStepStatusService
    {
        [OperationContract]
        IEnumerable<DTOContractEventStepStatus> GetAll();

        [OperationContract]
        IEnumerable<DTOContractEventStepStatus> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOContractEventStepStatus Get(int id);

        [OperationContract]
        void Add(DTOContractEventStepStatus Contract);

        /// <summary>
        /// Deletion takes the id and a user string rather than the full status DTO.
        /// </summary>
        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOContractEventStepStatus Contract);

        [OperationContract]
        void Save();
    }
}
