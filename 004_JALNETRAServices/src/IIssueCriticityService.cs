/*
 * Defines the WCF contract for issue criticity records, with listing, active-only listing, term
 * search, fetch by id, add, edit, delete and a separate Save operation. Delete takes the record id
 * plus a user string rather than a DTO.
 */
using JALNETRA.DataTransfer.IssueCriticity;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IIssueCriticityService
    {
        [OperationContract]
        IEnumerable<DTOIssueCriticity> GetAll();

        [OperationContract]
        IEnumerable<DTOIssueCriticity> GetAllActive();

        /// <summary>
        /// The sort field arrives as a free string and the direction as a bool, so only two
        /// orderings can be requested.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOIssueCriticity> GetByTerm(string term,
                                            string sortBy,
                                            bool sortDirection);

        [OperationContract]
        DTOIssueCriticity Get(int id);

        [OperationContract]
        void Add(DTOIssueCriticity IssueCriticity);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOIssueCriticity IssueCriticity);

        [OperationContract]
        void Save();
    }
}
