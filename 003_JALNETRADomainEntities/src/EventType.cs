/*
 * Named type for audit trail entries; its AuditTrail collection starts empty.
 */
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class EventType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<AuditTrail> AuditTrail { get; set; }

        public EventType()
        {
            this.AuditTrail = new List<AuditTrail>();
        }
    }
}
