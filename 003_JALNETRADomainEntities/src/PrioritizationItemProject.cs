/*
 * Link row between a prioritization item and a Project, with its creator and a creation time
 * stamped in local time when the object is built.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class PrioritizationItemProject
    {
        public int PrioritizationItemId { get; set; }
        public int ProjectId { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
    
        public virtual PrioritizationItem PrioritizationItem { get; set; }
        public virtual Project Project { get; set; }

        public PrioritizationItemProject()
        {
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
