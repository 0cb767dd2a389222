/*
 * Defines the WCF contract for links between prioritization items and system entities. It offers
 * listing, term search, listing by item id, fetch, add, edit, delete and Save.
 */
using JALNETRA.DataTransfer.PrioritizationItemSystem;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IPrioritizationItemSystemService
    {
        [OperationContract]
        IEnumerable<DTOPrioritizationItemSystem> GetAll();

        [OperationContract]
        IEnumerable<DTOPrioritizationItemSystem> GetByTerm(string term,
                                            string sortBy,
                                            bool sortDirection);

        [OperationContract]
        IEnumerable<DTOPrioritizationItemSystem> GetByDemandItemsId(int PrioritizationItemId);

        /// <summary>
        /// Fetching takes two ints, the item id and the system entity id, while Delete takes one
        /// int id plus a user string.
        /// </summary>
        [OperationContract]
        DTOPrioritizationItemSystem Get(int PrioritizationItemId, int SystemEntityId);

        [OperationContract]
        void Add(DTOPrioritizationItemSystem PrioritizationItemSystem);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOPrioritizationItemSystem PrioritizationItemSystem);

        [OperationContract]
        void Save();
    }
}
