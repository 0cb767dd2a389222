/*
 * Links a prioritization item to an Instance, with an optional creation time that nothing here
 * fills in.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class PrioritizationItemCrossInstance
    {
        public int InstanceId { get; set; }
        public int PrioritizationItemId { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public string CreatedBy { get; set; }

        public virtual Instance Instance { get; set; }
        public virtual PrioritizationItem PrioritizationItem { get; set; }
    }
}
