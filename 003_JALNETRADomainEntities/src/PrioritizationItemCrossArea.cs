/*
 * Links a prioritization item to an Area; CreatedAt is nullable and nothing here fills it in.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class PrioritizationItemCrossArea
    {
        public int AreaId { get; set; }
        public int PrioritizationItemId { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }

        public virtual Area Area { get; set; }
        public virtual PrioritizationItem PrioritizationItem { get; set; }
    }
}
