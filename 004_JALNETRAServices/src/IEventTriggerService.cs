/*
 * Declares the WCF contract for DTOEventTrigger records with list, sorted term search, int id
 * lookup, add, edit, delete and a separate Save.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IEventTriggerService
    {
        [OperationContract]
        IEnumerable<DTOEventTrigger> GetAll();

        [OperationContract]
        IEnumerable<DTOEventTrigger> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOEventTrigger Get(int id);

        [OperationContract]
        void Add(DTOEventTrigger Contract);

        /// <summary>
        /// Delete carries a user string alongside the id.
        /// </summary>
        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOEventTrigger Contract);

        [OperationContract]
        void Save();
    }
}
