/*
 * Defines the WCF contract for prioritization items. It covers listing, search filtered by
 * instance, draft listings by instance, term or committee, and the usual single-record operations.
 * It also exposes string-only result sets, conversion of an item to a project from a template, and
 * three bulk reprioritization operations. Operation names must stay unique here, because WCF maps
 * each operation by method name; adding an overload needs a distinct Name on its
 * OperationContract.
 */
using JALNETRA.DataTransfer.PrioritizationItem;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IPrioritizationItemService
    {
        [OperationContract]
        IEnumerable<DTOPrioritizationItem> GetAll();

        [OperationContract]
        IEnumerable<DTOPrioritizationItem> GetAllActive();

        /// <summary>
        /// This extends the usual term, sortBy and sortDirection triple with instance and
        /// priorizationId, and both of those are passed as strings.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOPrioritizationItem> GetByTerm(string term, string sortBy, bool sortDirection,
            string instance, string priorizationId);

        [OperationContract]
        IEnumerable<DTOPrioritizationItem> GetByResourceId(string resourceId);

        [OperationContract]
        IEnumerable<DTOPrioritizationItem> GetDraftItemsByInstance(string instance);

        [OperationContract]
        IEnumerable<DTOPrioritizationItem> GetDraftItemsByTermAndInstance(string instance, string term);

        [OperationContract]
        IEnumerable<DTOPrioritizationItem> GetDraftItemsByInstanceCommittee(string instance);

        [OperationContract]
        DTOPrioritizationItem Get(int id);

        /// <summary>
        /// Add returns an int here, unlike the void Add of the sibling contracts. Save is still a
        /// separate operation.
        /// </summary>
        [OperationContract]
        int Add(DTOPrioritizationItem PrioritizationItem);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOPrioritizationItem PrioritizationItem);

        [OperationContract]
        void Save();

        [OperationContract]
        IEnumerable<DTOLastPrioritizationItem> GetLastPrioritizationItem();

        /// <summary>
        /// The four Dynamic operations return plain strings rather than DTOs, so clients receive no
        /// typed structure from them.
        /// </summary>
        [OperationContract]
        IEnumerable<string> GetDynamicLastPrioritizationItem();

        [OperationContract]
        IEnumerable<string> GetDynamicLastPrioritizationItemDrillDown();

        [OperationContract]
        IEnumerable<string> GetDynamicMovedPrioritizationItem();

        [OperationContract]
        IEnumerable<string> GetDynamicMovedPrioritizationItemDrillDown();

        [OperationContract]
        void ChangePrioritizationItemToProject(int prioritizationItemId, int projectTemplateId, string createdBy);

        /// <summary>
        /// The three reprioritize operations take the same IEnumerable of DTOPrioritizationItem and
        /// differ only by name.
        /// </summary>
        [OperationContract]
        void ReprioritizeItems(IEnumerable<DTOPrioritizationItem> listItems);

        [OperationContract]
        void ReprioritizeInstanceOwnerItems(IEnumerable<DTOPrioritizationItem> listItems);

        [OperationContract]
        void ReprioritizeCommitteeItems(IEnumerable<DTOPrioritizationItem> listItems);

        [OperationContract]
        bool CheckDraftPrioritizationItem(int prioritizationItemId);

    }
}
