/*
 * Records one score given to a prioritization item under a scoring criterion. It holds a new
 * criticity id, an optional new priority, a rationale and audit fields. Only CreationAt gets a
 * default, which is local time.
 */
using System;

namespace JALNETRA.Domain.Entities
{
  
    
    public class PrioritizationItemScore
    {
        public int Id { get; set; }
        public int PrioritizationItemId { get; set; }
        public int PrioritizationScoreId { get; set; }
        public int NewProjectCriticityId { get; set; }
        /// <summary>
        /// NewPriority is nullable, so a score can be stored without a priority, whereas
        /// NewProjectCriticityId is always an int.
        /// </summary>
        public Nullable<int> NewPriority { get; set; }
        public string Rationale { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual PrioritizationItem PrioritizationItem { get; set; }
        public virtual PrioritizationScore PrioritizationScore { get; set; }
        public virtual ProjectCriticity ProjectCriticity { get; set; }

        public PrioritizationItemScore()
        {
            CreationAt = System.DateTime.Now;
        }
    }
}
