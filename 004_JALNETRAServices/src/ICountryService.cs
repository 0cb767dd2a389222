/*
 * Declares the WCF contract for countries as DTOCountry, keyed by int id, with listing, term
 * search and add, edit, delete and save operations.
 */
using JALNETRA.DataTransfer.Country;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ICountryService
    {
        [OperationContract]
        IEnumerable<DTOCountry> GetAll();

        [OperationContract]
        IEnumerable<DTOCountry> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOCountry Get(int id);

        [OperationContract]
        void Add(DTOCountry country);

        /// <summary>
        /// Delete takes a user string as well as the id.
        /// </summary>
        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOCountry country);

        [OperationContract]
        void Save();

    }
}
