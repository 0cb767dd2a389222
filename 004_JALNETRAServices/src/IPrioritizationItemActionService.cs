/*
 * Defines the WCF contract for prioritization item actions. Besides the usual listing, term
 * search, fetch by id, add, edit, delete and Save, it offers lookups by item id, by a resourceId
 * string and by item id combined with an official flag. GetNewAction returns a single DTO for an
 * item id and a bool.
 */
using JALNETRA.DataTransfer.PrioritizationItemAction;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IPrioritizationItemActionService
    {
        [OperationContract]
        IEnumerable<DTOPrioritizationItemAction> GetAll();

        [OperationContract]
        IEnumerable<DTOPrioritizationItemAction> GetByTerm(string term,
                                            string sortBy,
                                            bool sortDirection);

        [OperationContract]
        IEnumerable<DTOPrioritizationItemAction> GetByDemandItemsId(int PrioritizationItemId);

        [OperationContract]
        IEnumerable<DTOPrioritizationItemAction> GetByResourceId(string resourceId);

        [OperationContract]
        DTOPrioritizationItemAction Get(int Id);

        [OperationContract]
        void Add(DTOPrioritizationItemAction PrioritizationItemAction);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOPrioritizationItemAction PrioritizationItemAction);

        /// <summary>
        /// This takes the item id and an IsOfficial bool, has no user parameter, and returns one
        /// DTOPrioritizationItemAction.
        /// </summary>
        [OperationContract]
        DTOPrioritizationItemAction GetNewAction(int PrioritizationItemId, bool IsOfficial);

        [OperationContract]
        void Save();

        /// <summary>
        /// Here the official flag travels as a string, whereas GetNewAction takes it as a bool.
        /// Callers must format the value the way the implementation parses it.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOPrioritizationItemAction> GetByDemandItemsIdAndOfficial(int PrioritizationItemId, string isOfficial);
    }
}
