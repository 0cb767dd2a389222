/*
 * Defines WCF operations for currencies as DTOCurrency, offering lookup either by int id or by an
 * acronym string, plus GetAll and GetAllActive listings.
 */
using JALNETRA.DataTransfer.Currency;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ICurrencyService
    {
        [OperationContract]
        IEnumerable<DTOCurrency> GetAll();

        [OperationContract]
        IEnumerable<DTOCurrency> GetAllActive();

        [OperationContract]
        IEnumerable<DTOCurrency> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOCurrency Get(int id);

        /// <summary>
        /// Returns a single DTOCurrency for the given acronym string rather than a collection.
        /// </summary>
        [OperationContract]
        DTOCurrency GetByAcronym(string acronym);

        [OperationContract]
        void Add(DTOCurrency Currency);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOCurrency Currency);

        [OperationContract]
        void Save();

    }
}
