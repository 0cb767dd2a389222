/*
 * Holds one flat row that joins a project step with an optional work entry and with details of its
 * project, instance, status and criticity. Fields are nullable where the joined part can be
 * missing.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class VwProjectStepWorkView
    {
        /// <summary>
        /// Nullable while ProjectStepId is not, so a row always names a step but may carry no work
        /// entry. The appointment, resource, percent and hours fields beside it are nullable as
        /// well.
        /// </summary>
        public int? ProjectStepWorkId { get; set; }
        public System.DateTime? AppointmentDate { get; set; }
        public string ResourceId { get; set; }
        public decimal? PctCompleted { get; set; }
        public decimal? UsedHours { get; set; }
        public int? ProjectStepWorkStatusId { get; set; }
        public int ProjectStepId { get; set; }
        public int? ParentId { get; set; }
        public int? ProjectId { get; set; }
        public int? TestId { get; set; }
        public string ProjectTitle { get; set; }
        public System.DateTime? ProjectTarget { get; set; }
        public System.DateTime? ProjectEstimatedDevStart { get; set; }
        public System.DateTime? ProjectEstimatedUatStart { get; set; }
        public System.DateTime? ProjectEstimatedPrdStart { get; set; }
        public decimal? ProjectPctCompleted { get; set; }
        public int InstanceId { get; set; }
        public string InstanceName { get; set; }
        public string ProjectStepNodeName { get; set; }
        public decimal? ProjectStepOrder { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public System.DateTime? StartDate { get; set; }
        public System.DateTime? EndDate { get; set; }
        /// <summary>
        /// Estimated hours are non-nullable, but realized hours and cost are nullable, so totals
        /// over realized values must handle null.
        /// </summary>
        public decimal EstimatedWorkInHour { get; set; }
        public decimal? RealizedWorkInHour { get; set; }
        public decimal? RealizedCost { get; set; }
        public string StepResourceId { get; set; }
        public int ProjectStepStatusId { get; set; }
        public string ProjectStepStatusName { get; set; }
        public string ProjectStepStatusBgColor { get; set; }
        public string ProjectStatusBgColor { get; set; }
        public string IssueCriticityName { get; set; }
        public string IssueCriticityBgColor { get; set; }
        /// <summary>
        /// An int, not a bool, so test it by value.
        /// </summary>
        public int IsFix { get; set; }
        public int FixingOrder { get; set; }
        public decimal? FinalScore { get; set; }
        /// <summary>
        /// Non-nullable, so every row carries this date.
        /// </summary>
        public System.DateTime SelectedDate { get; set; }
        public string AreaName { get; set; }
    }
}
