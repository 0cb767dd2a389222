/*
 * Defines the WCF contract for contract event steps: the usual CRUD and term search on
 * DTOContractEventStep plus four queries scoped to one event id that return tree-view, node and
 * order shapes instead of the base DTO.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IContractEventStepService
    {
        [OperationContract]
        IEnumerable<DTOContractEventStep> GetAll();

        [OperationContract]
        IEnumerable<DTOContractEventStep> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOContractEventStep Get(int id);

        [OperationContract]
        int Add(DTOContractEventStep Contract);

        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Add and Edit both return an int to the caller.
        /// </summary>
        [OperationContract]
        int Edit(DTOContractEventStep Contract);

        [OperationContract]
        void Save();

        [OperationContract]
        IEnumerable<DTOContractEventStepTreeView> GetTreeViewByTerm(string term, int EventId);

        [OperationContract]
        IEnumerable<DTOContractEventStepNode> GetStepNodeByEventId(int EventId);

        /// <summary>
        /// Takes a step id as well as the event id.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOContractEventStepTreeView> GetTreeViewExceptBy(int id, int EventId);

        /// <summary>
        /// Needs three ids, for step, event and parent, and returns DTOContractEventStepOrder
        /// rather than a tree-view entry.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOContractEventStepOrder> GetWithOrdersByParent(int id, int EventId, int parentId);
    }
}
