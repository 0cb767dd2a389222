/*
 * Reusable step definition belonging to a project template, with the estimate fields of
 * ProjectStep but no dates, progress or realized values. The constructor sets flags to "N",
 * StepType to "S", numbers to 0 and TimeUnitId and CurrencyId to 1. It starts ProjectStepTemplate2
 * as an empty list, so child templates can be added without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectStepTemplate
    {
        public ProjectStepTemplate()
        {
            Publish = "N";
            Testeable = "N";
            EstimatedWork = 0;
            TimeUnitId = 1;
            EstimatedWorkInHour = 0;
            EstimatedCost = 0;
            CurrencyId = 1;
            OrderBy = 0;
            ThenBy = 0;
            // CreationAt is stamped with local DateTime.Now when the template object is built.
            CreationAt = DateTime.Now;
            StepType = "S";
            ProjectStepTemplate2 = new List<ProjectStepTemplate>();
        }

        public int Id { get; set; }

        public int? ParentId { get; set; }

        public int ProjectTemplateId { get; set; }

        public int ProjectStepStatusId { get; set; }

        public string Name { get; set; }

        public string Note { get; set; }

        public string Outstanding { get; set; }

        public string UnitTestScript { get; set; }

        public string Publish { get; set; }

        public string Testeable { get; set; }

        public decimal EstimatedWork { get; set; }

        public int TimeUnitId { get; set; }

        public decimal EstimatedWorkInHour { get; set; }

        public decimal EstimatedCost { get; set; }

        public int CurrencyId { get; set; }

        /// <summary>
        /// OrderBy and ThenBy are non-nullable here, whereas ProjectStep allows null.
        /// </summary>
        public int OrderBy { get; set; }

        public int ThenBy { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreationAt { get; set; }

        public string DisabledBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        public string StepType { get; set; }

        /// <summary>
        /// ProjectStepTemplate2 holds templates of the same type and ProjectStepTemplate1 a single
        /// one; with ParentId they link templates to each other.
        /// </summary>
        public virtual ICollection<ProjectStepTemplate> ProjectStepTemplate2 { get; set; }

        public virtual Currency Currency { get; set; }

        public virtual ProjectStatus ProjectStatus { get; set; }

        public virtual ProjectStepTemplate ProjectStepTemplate1 { get; set; }

        public virtual ProjectTemplate ProjectTemplate { get; set; }

        public virtual TimeUnit TimeUnit { get; set; }
    }
}
