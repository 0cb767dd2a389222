/*
 * Exposes DTOContractEventFile records through a WCF service contract that mirrors the closed
 * event file contract operation for operation.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IContractEventFileService
    {
        [OperationContract]
        IEnumerable<DTOContractEventFile> GetAll();

        [OperationContract]
        IEnumerable<DTOContractEventFile> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOContractEventFile Get(int id);

        /// <summary>
        /// Add and Edit return void, so a caller learns of a failure only through a WCF fault.
        /// </summary>
        [OperationContract]
        void Add(DTOContractEventFile Contract);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOContractEventFile Contract);

        [OperationContract]
        void Save();
    }
}
