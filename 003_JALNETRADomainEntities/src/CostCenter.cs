/*
 * Represents a cost center keyed by a string Id, with a ParentId of the same string type. It
 * collects the budget items, prioritization item resources, projects and project step resources
 * that refer to it. The constructor sets Active to "Y", stamps CreatedAt with DateTime.Now and
 * creates the four collections empty, so none of them is null on a new object.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class CostCenter
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public virtual ICollection<BudgetItem> BudgetItem { get; set; }
        public virtual ICollection<PrioritizationItemResource> PrioritizationItemResource { get; set; }
        public virtual ICollection<Project> Project { get; set; }
        public virtual ICollection<ProjectStepResource> ProjectStepResource { get; set; }

        public CostCenter()
        {
            this.Active = "Y";
            this.CreatedAt = System.DateTime.Now;
            this.BudgetItem = new List<BudgetItem>();
            this.PrioritizationItemResource = new List<PrioritizationItemResource>();
            this.Project = new List<Project>();
            this.ProjectStepResource = new List<ProjectStepResource>();
        }
    }
}
