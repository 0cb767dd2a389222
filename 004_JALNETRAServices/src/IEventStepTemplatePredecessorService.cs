/*
 * Declares the template-side counterpart of the event step predecessor contract, taking
 * DTOEventStepTemplatePredecessor and scoping its listing to one event step template id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IEventStepTemplatePredecessorService
    {
        [OperationContract]
        IEnumerable<DTOEventStepTemplatePredecessor> GetPredecessorByEventStepTemplateId(int EventStepTemplateId, string sortBy, bool sortDirection);

        [OperationContract]
        DTOEventStepTemplatePredecessor GetPredecessor(int id);

        [OperationContract]
        void AddPredecessor(DTOEventStepTemplatePredecessor EventStepTemplatePredecessor);

        /// <summary>
        /// DeletePredecessor takes only the int id; this contract has no user string and no Save
        /// call.
        /// </summary>
        [OperationContract]
        void DeletePredecessor(int id);

        [OperationContract]
        void EditPredecessor(DTOEventStepTemplatePredecessor EventStepTemplatePredecessor);
    }
}
