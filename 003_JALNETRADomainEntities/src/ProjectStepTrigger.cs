/*
 * Names a trigger for project steps, with a note and audit fields, and lists the step predecessor
 * records that refer to it. The constructor stamps CreatedAt with local time and creates that list
 * empty.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class ProjectStepTrigger
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    
        public virtual ICollection<ProjectStepPredecessor> ProjectStepPredecessor { get; set; }
    
        public ProjectStepTrigger()
        {
            this.CreatedAt = System.DateTime.Now;
            this.ProjectStepPredecessor = new List<ProjectStepPredecessor>();
        }
    }
}
