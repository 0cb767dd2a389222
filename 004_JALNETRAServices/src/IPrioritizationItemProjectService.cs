/*
 * Defines the WCF contract for links between prioritization items and projects. It offers listing,
 * term search, listing by item id, fetch, add, edit, delete and Save.
 */
using JALNETRA.DataTransfer.PrioritizationItemProject;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IPrioritizationItemProjectService
    {
        [OperationContract]
        IEnumerable<DTOPrioritizationItemProject> GetAll();

        [OperationContract]
        IEnumerable<DTOPrioritizationItemProject> GetByTerm(string term,
                                            string sortBy,
                                            bool sortDirection);

        [OperationContract]
        IEnumerable<DTOPrioritizationItemProject> GetByDemandItemsId(int PrioritizationItemId);

        /// <summary>
        /// Fetching takes two ints, the item id and the project id, while Delete takes one int id
        /// and a user string. Callers therefore address a record differently when reading it and
        /// when deleting it.
        /// </summary>
        [OperationContract]
        DTOPrioritizationItemProject Get(int PrioritizationItemId, int ProjectId);

        [OperationContract]
        void Add(DTOPrioritizationItemProject PrioritizationItemProject);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOPrioritizationItemProject PrioritizationItemProject);

        [OperationContract]
        void Save();
    }
}
