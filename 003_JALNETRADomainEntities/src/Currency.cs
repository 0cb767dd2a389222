/*
 * Defines a currency with a title, acronym, Weight and DisplayOrder, and is referenced from eight
 * collections of budget, prioritization-resource, project-step and template vital-step entities.
 * The constructor sets Active to "Y" and creates each of those collections as an empty List, so
 * none is null. CreatedAt is not assigned and keeps DateTime.MinValue until set.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class Currency
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Acronym is a free string, and nothing in this class limits its length or case.
        /// </summary>
        public string Acronym { get; set; }
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DsabledAt { get; set; }
        public virtual ICollection<Budget> Budget { get; set; }
        public virtual ICollection<PrioritizationItemResource> PrioritizationItemResource { get; set; }
        public virtual ICollection<ProjectStep> ProjectStep { get; set; }
        public virtual ICollection<ProjectStepBaseline> ProjectStepBaseline { get; set; }
        public virtual ICollection<ProjectStepResource> ProjectStepResource { get; set; }
        public virtual ICollection<ProjectStepTemplate> ProjectStepTemplate { get; set; }
        public virtual ICollection<ProjectTemplateVitalStep> ProjectTemplateVitalStep { get; set; }
        public virtual ICollection<SupportTemplateVitalStep> SupportTemplateVitalStep { get; set; }

        public Currency()
        {
            this.Active = "Y";
            this.Budget = new List<Budget>();
            this.PrioritizationItemResource = new List<PrioritizationItemResource>();
            this.ProjectStep = new List<ProjectStep>();
            this.ProjectStepBaseline = new List<ProjectStepBaseline>();
            this.ProjectStepResource = new List<ProjectStepResource>();
            this.ProjectStepTemplate = new List<ProjectStepTemplate>();
            this.ProjectTemplateVitalStep = new List<ProjectTemplateVitalStep>();
            this.SupportTemplateVitalStep = new List<SupportTemplateVitalStep>();
        }
    }
}
