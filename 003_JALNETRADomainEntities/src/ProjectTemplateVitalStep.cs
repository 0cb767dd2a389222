/*
 * Describes a vital template step with a status, flags, estimated work and cost in a time unit and
 * currency, and two sort keys. It refers to its own type through a nullable ParentId, a single
 * reference and a collection. The constructor sets every flag, unit and amount to a fixed starting
 * value.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{

    public class ProjectTemplateVitalStep
    {
        public int Id { get; set; }
        /// <summary>
        /// A null ParentId is allowed, so a step can stand without a parent.
        /// </summary>
        public Nullable<int> ParentId { get; set; }
        public int ProjectStepStatusId { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public string Outstanding { get; set; }
        public string UnitTestScript { get; set; }
        public string Publish { get; set; }
        public string Testeable { get; set; }
        public decimal EstimatedWork { get; set; }
        public int TimeUnitId { get; set; }
        /// <summary>
        /// EstimatedWorkInHour is stored separately from EstimatedWork and TimeUnitId, and nothing
        /// here converts one into the other.
        /// </summary>
        public decimal EstimatedWorkInHour { get; set; }
        public decimal EstimatedCost { get; set; }
        public int CurrencyId { get; set; }
        /// <summary>
        /// OrderBy and ThenBy are two integer sort keys, and both start at 0.
        /// </summary>
        public int OrderBy { get; set; }
        public int ThenBy { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string StepType { get; set; }
    
        public virtual ICollection<ProjectTemplateVitalStep> ProjectTemplateVitalStep2 { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual ProjectStatus ProjectStatus { get; set; }
        public virtual ProjectTemplateVitalStep ProjectTemplateVitalStep1 { get; set; }
        public virtual TimeUnit TimeUnit { get; set; }
    
        /// <summary>
        /// Publish and Testeable start as "N", StepType as "S", and TimeUnitId and CurrencyId as 1.
        /// The three amounts start at 0M, the sort keys at 0, and CreationAt takes local time. Only
        /// ProjectTemplateVitalStep2 is created here, so the single ProjectTemplateVitalStep1
        /// reference stays null until set.
        /// </summary>
        public ProjectTemplateVitalStep()
        {
            this.Publish = "N";
            this.Testeable = "N";
            this.EstimatedWork = 0M;
            this.TimeUnitId = 1;
            this.EstimatedWorkInHour = 0M;
            this.EstimatedCost = 0M;
            this.CurrencyId = 1;
            this.OrderBy = 0;
            this.ThenBy = 0;
            this.CreationAt = System.DateTime.Now;
            this.StepType = "S";
            this.ProjectTemplateVitalStep2 = new List<ProjectTemplateVitalStep>();
        }
    }


}
