/*
 * Declares WCF operations for DTOContractEventStepAction, including a listing by event step id
 * beside the usual search and writes.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IContractEventStepActionService
    {
        [OperationContract]
        IEnumerable<DTOContractEventStepAction> GetAll();

        [OperationContract]
        IEnumerable<DTOContractEventStepAction> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOContractEventStepAction Get(int id);

        /// <summary>
        /// Both Add and Edit return an int here, so clients receive a value back from each write.
        /// </summary>
        [OperationContract]
        int Add(DTOContractEventStepAction Contract);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        int Edit(DTOContractEventStepAction Contract);

        [OperationContract]
        void Save();

        /// <summary>
        /// Filters by eventStepId only; it takes no term or sort arguments, unlike GetByTerm.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOContractEventStepAction> GetByEventStepId(int eventStepId);
    }
}
