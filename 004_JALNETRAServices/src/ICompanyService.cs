/*
 * Defines the WCF operations for company records as DTOCompany, offering GetAllActives beside
 * GetAll and a sorted term search.
 */
using JALNETRA.DataTransfer.Company;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ICompanyService
    {
        [OperationContract]
        IEnumerable<DTOCompany> GetAll();

        [OperationContract]
        IEnumerable<DTOCompany> GetAllActives();

        [OperationContract]
        IEnumerable<DTOCompany> GetByTerm(string term, string sortBy, bool sortDirection);

        /// <summary>
        /// Companies are fetched by a string id, while Delete below takes an int id and no user
        /// string.
        /// </summary>
        [OperationContract]
        DTOCompany Get(string id);

        [OperationContract]
        void Add(DTOCompany Company);

        [OperationContract]
        void Delete(int id);

        [OperationContract]
        void Edit(DTOCompany Company);

        [OperationContract]
        void Save();

    }
}
