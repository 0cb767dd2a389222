/*
 * Publishes CRUD-style WCF operations for DTOContractCrossArea, each marked OperationContract so a
 * client proxy can call it remotely.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IContractCrossAreaService
    {
        [OperationContract]
        IEnumerable<DTOContractCrossArea> GetAll();

        [OperationContract]
        IEnumerable<DTOContractCrossArea> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOContractCrossArea Get(int id);

        [OperationContract]
        void Add(DTOContractCrossArea Contract);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOContractCrossArea Contract);

        /// <summary>
        /// Save is its own operation with no arguments, so it is a separate round trip from Add,
        /// Edit and Delete.
        /// </summary>
        [OperationContract]
        void Save();
    }
}
