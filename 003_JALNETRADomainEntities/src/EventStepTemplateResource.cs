/*
 * Assigns a resource to a template step; ResourceId is a string and SystemUser_Resource reaches a
 * SystemUser.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class EventStepTemplateResource
    {
        public int Id { get; set; }
        public int EventStepTemplateId { get; set; }
        public string ResourceId { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }

        public virtual EventStepTemplate EventStepTemplate { get; set; }
        public virtual SystemUser SystemUser_Resource { get; set; }

        public EventStepTemplateResource()
        {
            // Local clock time at construction.
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
