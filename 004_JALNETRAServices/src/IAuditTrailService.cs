/*
 * WCF contract for the audit trail: looks up an event type by its title and adds an audit trail
 * entry.
 */
using JALNETRA.DataTransfer.AuditTrail;
using JALNETRA.DataTransfer.EventType;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IAuditTrailService
    {
        [OperationContract]
        DTOEventType GetEventType(string eventTypeTitle);

        [OperationContract]
        void Add(DTOAuditTrail AuditTrail);
    }
}
