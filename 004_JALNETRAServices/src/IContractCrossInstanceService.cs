/*
 * Declares the WCF contract for DTOContractCrossInstance records: listing, search by term with
 * sorting, lookup, add, edit, delete and save.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IContractCrossInstanceService
    {
        [OperationContract]
        IEnumerable<DTOContractCrossInstance> GetAll();

        /// <summary>
        /// WCF serializes IEnumerable results as arrays, so the whole result set is sent in one
        /// reply.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOContractCrossInstance> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOContractCrossInstance Get(int id);

        [OperationContract]
        void Add(DTOContractCrossInstance Contract);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOContractCrossInstance Contract);

        [OperationContract]
        void Save();
    }
}
