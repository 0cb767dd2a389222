/*
 * Named snapshot of one project with a Rationale, holding the step baselines taken with it in
 * ProjectStepBaseline.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class ProjectBaseline
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public System.DateTime SnapshotTime { get; set; }
        public string Name { get; set; }
        public string Rationale { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    
        public virtual ICollection<ProjectStepBaseline> ProjectStepBaseline { get; set; }
        public virtual Project Project { get; set; }

        public ProjectBaseline()
        {
            // SnapshotTime and CreationAt come from two separate DateTime.Now calls, so they can
            // differ slightly; set SnapshotTime explicitly to record a chosen moment.
            this.SnapshotTime = System.DateTime.Now;
            this.CreationAt = System.DateTime.Now;
            // Starts empty so step baselines can be added to a new snapshot directly.
            this.ProjectStepBaseline = new List<ProjectStepBaseline>();
        }
    }
}
