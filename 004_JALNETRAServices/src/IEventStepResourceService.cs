/*
 * Exposes DTOEventStepResource records over WCF: a sorted listing for one event step id, lookup by
 * id, and add, edit and delete.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IEventStepResourceService
    {
        /// <summary>
        /// There is no GetAll or Save here; every listing must name an event step id.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOEventStepResource> GetResourceByEventStepId(int EventStepId, string sortBy, bool sortDirection);

        [OperationContract]
        DTOEventStepResource GetResource(int id);

        [OperationContract]
        void AddResource(DTOEventStepResource EventStepResource);

        [OperationContract]
        void DeleteResource(int id);

        [OperationContract]
        void EditResource(DTOEventStepResource EventStepResource);
    }
}
