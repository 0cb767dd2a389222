/*
 * Defines one project status with a title, weight, display order, colours and audit columns. It
 * lists the ten kinds of records that refer to it, among them projects, steps, baselines,
 * templates, work entries, releases and tests. The constructor marks a new status active, sets
 * both colours to "White", and gives every one of the ten collections an empty list. Code can
 * therefore add to any of them on a fresh object without first checking for null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectStatus
    {
        /// <summary>
        /// The constructor sets only Active, the two colours and the collections. Weight,
        /// DisplayOrder and CreatedAt keep their default zero or DateTime.MinValue values until a
        /// caller assigns them.
        /// </summary>
        public ProjectStatus()
        {
            this.Active = "Y";
            this.BgColor = "White";
            this.ChartBgColor = "White";

            this.PrioritizationItem = new List<PrioritizationItem>();
            this.Project = new List<Project>();
            this.ProjectStep = new List<ProjectStep>();
            this.ProjectStepBaseline = new List<ProjectStepBaseline>();
            this.ProjectStepTemplate = new List<ProjectStepTemplate>();
            this.ProjectStepWork = new List<ProjectStepWork>();
            this.ProjectTemplateVitalStep = new List<ProjectTemplateVitalStep>();
            this.Release = new List<Release>();
            this.SupportTemplateVitalStep = new List<SupportTemplateVitalStep>();
            this.Test = new List<Test>();
        }
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Weight and DisplayOrder are non-nullable, so every status carries a number in each
        /// field, even if that number is 0.
        /// </summary>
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
        public virtual ICollection<ProjectStep> ProjectStep { get; set; }
        public virtual ICollection<ProjectStepBaseline> ProjectStepBaseline { get; set; }
        public virtual ICollection<ProjectStepTemplate> ProjectStepTemplate { get; set; }
        public virtual ICollection<ProjectStepWork> ProjectStepWork { get; set; }
        public virtual ICollection<ProjectTemplateVitalStep> ProjectTemplateVitalStep { get; set; }
        public virtual ICollection<Release> Release { get; set; }
        public virtual ICollection<SupportTemplateVitalStep> SupportTemplateVitalStep { get; set; }
        public virtual ICollection<Test> Test { get; set; }
    }
}
