/*
 * Defines the WCF contract for resources attached to prioritization items. It offers listing, term
 * search, listing by item id, fetch by a single id, add, edit, delete and Save.
 */
using JALNETRA.DataTransfer.PrioritizationItemResource;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IPrioritizationItemResourceService
    {
        [OperationContract]
        IEnumerable<DTOPrioritizationItemResource> GetAll();

        [OperationContract]
        IEnumerable<DTOPrioritizationItemResource> GetByTerm(string term,
                                            string sortBy,
                                            bool sortDirection);

        /// <summary>
        /// Takes the parent item's id and returns every resource DTO the implementation matches for
        /// it, possibly none.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOPrioritizationItemResource> GetByDemandItemsId(int PrioritizationItemId);

        [OperationContract]
        DTOPrioritizationItemResource Get(int id);

        [OperationContract]
        void Add(DTOPrioritizationItemResource PrioritizationItemResource);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOPrioritizationItemResource PrioritizationItemResource);

        [OperationContract]
        void Save();
    }
}
