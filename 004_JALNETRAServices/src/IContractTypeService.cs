/*
 * Exposes DTOContractType records as a WCF service with list, term search, lookup by int id, add,
 * edit, delete and save.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IContractTypeService
    {
        [OperationContract]
        IEnumerable<DTOContractType> GetAll();

        [OperationContract]
        IEnumerable<DTOContractType> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOContractType Get(int id);

        /// <summary>
        /// Add and Edit take the whole DTO, while Get and Delete take only ids.
        /// </summary>
        [OperationContract]
        void Add(DTOContractType Contract);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOContractType Contract);

        [OperationContract]
        void Save();
    }
}
