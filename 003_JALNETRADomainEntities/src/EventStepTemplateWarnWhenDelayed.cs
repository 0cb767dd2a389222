/*
 * Names a resource to warn about a template step; it has the same shape as
 * EventStepTemplateResource, with a string ResourceId and a SystemUser_Resource navigation.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class EventStepTemplateWarnWhenDelayed
    {
        public int Id { get; set; }
        public int EventStepTemplateId { get; set; }
        public string ResourceId { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }

        public virtual EventStepTemplate EventStepTemplate { get; set; }
        public virtual SystemUser SystemUser_Resource { get; set; }

        public EventStepTemplateWarnWhenDelayed()
        {
            // Local clock time at construction.
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
