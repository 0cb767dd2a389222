/*
 * Declares the WCF contract for DTOClosedContractEventFile records, with listing, term search,
 * lookup by int id, add, edit, delete and a separate Save operation.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IClosedContractEventFileService
    {
        [OperationContract]
        IEnumerable<DTOClosedContractEventFile> GetAll();

        /// <summary>
        /// sortBy and sortDirection are passed as plain values, so how they order the results is
        /// left to the implementing service.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOClosedContractEventFile> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOClosedContractEventFile Get(int id);

        [OperationContract]
        void Add(DTOClosedContractEventFile Contract);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOClosedContractEventFile Contract);

        [OperationContract]
        void Save();
    }
}
