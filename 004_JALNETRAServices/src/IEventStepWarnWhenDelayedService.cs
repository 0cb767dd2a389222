/*
 * Exposes DTOEventStepWarnWhenDelayed records over WCF, with a sorted listing scoped to one event
 * step id and single-record get, add, edit and delete.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IEventStepWarnWhenDelayedService
    {
        /// <summary>
        /// The listing requires an event step id; there is no unscoped GetAll.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOEventStepWarnWhenDelayed> GetWarnWhenDelayedByEventStepId(int EventStepId, string sortBy, bool sortDirection);

        [OperationContract]
        DTOEventStepWarnWhenDelayed GetWarnWhenDelayed(int id);

        [OperationContract]
        void AddWarnWhenDelayed(DTOEventStepWarnWhenDelayed EventStepWarnWhenDelayed);

        [OperationContract]
        void DeleteWarnWhenDelayed(int id);

        [OperationContract]
        void EditWarnWhenDelayed(DTOEventStepWarnWhenDelayed EventStepWarnWhenDelayed);
    }
}
