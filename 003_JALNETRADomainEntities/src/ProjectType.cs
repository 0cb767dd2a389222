/*
 * Defines one project type with a title, weight, display order, colours and audit columns. It
 * lists the prioritization items, projects and project templates of that type. The constructor
 * marks it active, sets the colours and starts all three collections as empty lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectType
    {
        public ProjectType()
        {
            this.Active = "Y";
            // BgColor starts as lowercase "white" and ChartBgColor as "White", so code that
            // compares the two must ignore case.
            this.BgColor = "white";
            this.ChartBgColor = "White";

            this.PrioritizationItem = new List<PrioritizationItem>();
            this.Project = new List<Project>();
            this.ProjectTemplate = new List<ProjectTemplate>();
        }
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }

        public virtual ICollection<PrioritizationItem> PrioritizationItem { get; set; }
        public virtual ICollection<Project> Project { get; set; }
        public virtual ICollection<ProjectTemplate> ProjectTemplate { get; set; }
    }
}
