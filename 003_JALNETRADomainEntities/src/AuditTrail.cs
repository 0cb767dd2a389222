/*
 * Records one audited event (when it happened, its event type, the user, the user's address and a
 * text description), and it has no Id property; EventTime is stamped with DateTime.Now, which is
 * local time, on construction.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class AuditTrail
    {
        public System.DateTime EventTime { get; set; }
        public int EventType { get; set; }
        public string SystemUser { get; set; }
        public string SystemUserIp { get; set; }
        public string EventDescription { get; set; }
        public virtual EventType EventType_EventType { get; set; }

        public AuditTrail()
        {
            this.EventTime = System.DateTime.Now;
        }
    }
}
