/*
 * Publishes WCF operations for DTOEventStepTemplateResource records, with a listing filtered by
 * one event step template id and sorted by the given field and direction.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IEventStepTemplateResourceService
    {
        [OperationContract]
        IEnumerable<DTOEventStepTemplateResource> GetResourceByEventStepTemplateId(int EventStepTemplateId, string sortBy, bool sortDirection);

        [OperationContract]
        DTOEventStepTemplateResource GetResource(int id);

        [OperationContract]
        void AddResource(DTOEventStepTemplateResource EventStepTemplateResource);

        /// <summary>
        /// DeleteResource and EditResource return void, so failures reach the client only as WCF
        /// faults.
        /// </summary>
        [OperationContract]
        void DeleteResource(int id);

        [OperationContract]
        void EditResource(DTOEventStepTemplateResource EventStepTemplateResource);
    }
}
