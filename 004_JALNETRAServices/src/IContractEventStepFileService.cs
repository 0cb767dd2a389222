/*
 * Publishes DTOContractEventStepFile records over WCF with list, term search, id lookup, add,
 * edit, delete and save operations.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IContractEventStepFileService
    {
        [OperationContract]
        IEnumerable<DTOContractEventStepFile> GetAll();

        [OperationContract]
        IEnumerable<DTOContractEventStepFile> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOContractEventStepFile Get(int id);

        [OperationContract]
        void Add(DTOContractEventStepFile Contract);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOContractEventStepFile Contract);

        /// <summary>
        /// Save takes no argument and returns nothing, so it names no record.
        /// </summary>
        [OperationContract]
        void Save();
    }
}
