/*
 * Declares WCF operations over DTOEventStepTemplateWarnWhenDelayed records, listed per event step
 * template id with sorting and edited one at a time by int id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IEventStepTemplateWarnWhenDelayedService
    {
        [OperationContract]
        IEnumerable<DTOEventStepTemplateWarnWhenDelayed> GetWarnWhenDelayedByEventStepTemplateId(int EventStepTemplateId, string sortBy, bool sortDirection);

        [OperationContract]
        DTOEventStepTemplateWarnWhenDelayed GetWarnWhenDelayed(int id);

        [OperationContract]
        void AddWarnWhenDelayed(DTOEventStepTemplateWarnWhenDelayed EventStepTemplateWarnWhenDelayed);

        /// <summary>
        /// Like the other step template child contracts, deletion takes only the int id and there
        /// is no Save operation.
        /// </summary>
        [OperationContract]
        void DeleteWarnWhenDelayed(int id);

        [OperationContract]
        void EditWarnWhenDelayed(DTOEventStepTemplateWarnWhenDelayed EventStepTemplateWarnWhenDelayed);
    }
}
