/*
 * One step's values recorded under a BaselineId, repeating most ProjectStep fields and linking
 * back to the step through ProjectStepId. The constructor applies the same defaults as
 * ProjectStep: zero numbers, "N" flags, StepType "S" and a local CreationAt. Unlike ProjectStep,
 * it has no child collections or cost calculation method, and its ProjectId, OrderBy and ThenBy
 * are non-nullable ints.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectStepBaseline
    {
        public ProjectStepBaseline()
        {
            StepType = "S";
            IsManualSchedule = "N";
            Publish = "N";
            Testeable = "N";
            CalculatedPctCompleted = 0;
            ResourcePctCompleted = 0;
            EstimatedWork = 0;
            EstimatedWorkInHour = 0;
            RealizedWorkInHour = 0;
            EstimatedCost = 0;
            RealizedCost = 0;
            OrderBy = 0;
            ThenBy = 0;
            CreationAt = DateTime.Now;
        }

        public int Id { get; set; }

        /// <summary>
        /// BaselineId pairs with the ProjectBaseline reference, and ProjectStepId with the
        /// ProjectStep reference; neither pair is kept in sync here.
        /// </summary>
        public int BaselineId { get; set; }

        public int ProjectStepId { get; set; }

        public int? ParentId { get; set; }

        /// <summary>
        /// ProjectId cannot be null here even though ProjectStep.ProjectId can.
        /// </summary>
        public int ProjectId { get; set; }

        public int ProjectStepStatusId { get; set; }

        public string StepType { get; set; }

        public string Name { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string IsManualSchedule { get; set; }

        public string Note { get; set; }

        public string Outstanding { get; set; }

        public string UnitTestScript { get; set; }

        public string Publish { get; set; }

        public string Testeable { get; set; }

        public decimal CalculatedPctCompleted { get; set; }

        public decimal ResourcePctCompleted { get; set; }

        public decimal EstimatedWork { get; set; }

        public int TimeUnitId { get; set; }

        public decimal EstimatedWorkInHour { get; set; }

        public decimal RealizedWorkInHour { get; set; }

        public decimal EstimatedCost { get; set; }

        public int CurrencyId { get; set; }

        public DateTime? EstimatedCostDate { get; set; }

        public string EstimatedCostRationale { get; set; }

        public decimal RealizedCost { get; set; }

        /// <summary>
        /// OrderBy and ThenBy are non-nullable, so a null from a step becomes a value only through
        /// whoever copies it.
        /// </summary>
        public int OrderBy { get; set; }

        public int ThenBy { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreationAt { get; set; }

        public string DisabledBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        public virtual Currency Currency { get; set; }

        public virtual Project Project { get; set; }

        public virtual ProjectBaseline ProjectBaseline { get; set; }

        public virtual ProjectStatus ProjectStatus { get; set; }

        public virtual ProjectStep ProjectStep { get; set; }

        public virtual TimeUnit TimeUnit { get; set; }
    }
}
