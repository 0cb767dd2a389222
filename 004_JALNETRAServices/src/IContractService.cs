/*
 * Defines the WCF contract for contracts as DTOContract, with a full listing, a lookup by supplier
 * tax id, three term searches and the usual single-record writes.
 */
using JALNETRA.DataTransfer.Contract;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IContractService
    {
        [OperationContract]
        IEnumerable<DTOContract> GetAll();

        [OperationContract]
        IEnumerable<DTOContract> GetBySupplier(string supplierTaxId);

        /// <summary>
        /// The three term searches share one parameter shape and each also takes a user string,
        /// which no other GetByTerm in these services does.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOContract> GetByTerm(string term, string sortBy, bool sortDirection, string user);

        [OperationContract]
        IEnumerable<DTOContract> GetOpenedByTerm(string term, string sortBy, bool sortDirection, string user);

        [OperationContract]
        IEnumerable<DTOContract> GetClosedByTerm(string term, string sortBy, bool sortDirection, string user);

        [OperationContract]
        DTOContract Get(int id);

        [OperationContract]
        void Add(DTOContract Contract);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOContract Contract);

        [OperationContract]
        void Save();

    }
}
