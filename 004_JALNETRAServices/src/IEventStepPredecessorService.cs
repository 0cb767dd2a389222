/*
 * Declares WCF operations over DTOEventStepPredecessor whose names all carry a Predecessor suffix,
 * with a sorted listing scoped to one event step id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IEventStepPredecessorService
    {
        [OperationContract]
        IEnumerable<DTOEventStepPredecessor> GetPredecessorByEventStepId(int EventStepId, string sortBy, bool sortDirection);

        [OperationContract]
        DTOEventStepPredecessor GetPredecessor(int id);

        [OperationContract]
        void AddPredecessor(DTOEventStepPredecessor EventStepPredecessor);

        /// <summary>
        /// Delete takes only the id, with no user string.
        /// </summary>
        [OperationContract]
        void DeletePredecessor(int id);

        [OperationContract]
        void EditPredecessor(DTOEventStepPredecessor EventStepPredecessor);
    }
}
