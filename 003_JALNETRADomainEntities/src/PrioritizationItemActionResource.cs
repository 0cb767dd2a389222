/*
 * Links one prioritization item action to a resource; Resource is a string and SystemUser_Resource
 * reaches a SystemUser. There is no Id property.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class PrioritizationItemActionResource
    {
        public int PrioritizationItemActionId { get; set; }
        public string Resource { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreationAt { get; set; }

        public virtual PrioritizationItemAction PrioritizationItemAction { get; set; }
        public virtual SystemUser SystemUser_Resource { get; set; }

        public PrioritizationItemActionResource()
        {
            // Local clock time at construction.
            this.CreationAt = System.DateTime.Now;
        }
    }
}
