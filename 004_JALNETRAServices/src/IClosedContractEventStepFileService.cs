/*
 * Exposes DTOClosedContractEventStepFile records over WCF with the same seven operations as the
 * closed event file contract, keyed by int id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IClosedContractEventStepFileService
    {
        [OperationContract]
        IEnumerable<DTOClosedContractEventStepFile> GetAll();

        [OperationContract]
        IEnumerable<DTOClosedContractEventStepFile> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOClosedContractEventStepFile Get(int id);

        [OperationContract]
        void Add(DTOClosedContractEventStepFile Contract);

        /// <summary>
        /// Delete sends only the id and a user string, not the DTO itself.
        /// </summary>
        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOClosedContractEventStepFile Contract);

        [OperationContract]
        void Save();
    }
}
