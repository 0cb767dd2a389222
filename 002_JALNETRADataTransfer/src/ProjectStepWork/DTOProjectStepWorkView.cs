/*
 * Holds one row of a step work list, joining the work entry with its step, project, instance,
 * status and criticity display values. Work-entry fields such as ProjectStepWorkId,
 * AppointmentDate and UsedHours are nullable, while ProjectStepId and ProjectStepStatusId are not.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStepWork
{
    public class DTOProjectStepWorkView
    {
        #region Property

        public Nullable<int> ProjectStepWorkId { get; set; }

        public Nullable<System.DateTime> AppointmentDate { get; set; }

        /// <summary>
        /// ResourceId and StepResourceId are separate strings, and nothing here keeps them equal.
        /// </summary>
        public string ResourceId { get; set; }

        public Nullable<decimal> PctCompleted { get; set; }

        public Nullable<decimal> UsedHours { get; set; }

        public Nullable<int> ProjectStepWorkStatusId { get; set; }

        public int ProjectStepId { get; set; }

        public Nullable<int> ParentId { get; set; }

        public Nullable<int> ProjectId { get; set; }

        public Nullable<int> TestId { get; set; }

        public string ProjectTitle { get; set; }

        public Nullable<System.DateTime> ProjectTarget { get; set; }

        public Nullable<System.DateTime> ProjectEstimatedDevStart { get; set; }

        public Nullable<System.DateTime> ProjectEstimatedUatStart { get; set; }

        public Nullable<System.DateTime> ProjectEstimatedPrdStart { get; set; }

        public Nullable<decimal> ProjectPctCompleted { get; set; }

        public int InstanceId { get; set; }

        public string InstanceName { get; set; }

        public string ProjectStepNodeName { get; set; }

        /// <summary>
        /// A nullable decimal, not an int like the sort keys of the other step classes.
        /// </summary>
        public Nullable<decimal> ProjectStepOrder { get; set; }

        public string Name { get; set; }

        public string Note { get; set; }

        public Nullable<System.DateTime> StartDate { get; set; }

        public Nullable<System.DateTime> EndDate { get; set; }

        public decimal EstimatedWorkInHour { get; set; }

        public Nullable<decimal> RealizedWorkInHour { get; set; }

        public Nullable<decimal> RealizedCost { get; set; }

        public string StepResourceId { get; set; }

        public int ProjectStepStatusId { get; set; }

        public string ProjectStepStatusName { get; set; }

        public string ProjectStepStatusBgColor { get; set; }

        public string ProjectStatusBgColor { get; set; }

        public string IssueCriticityName { get; set; }

        public string IssueCriticityBgColor { get; set; }

        /// <summary>
        /// An int here, whereas DTOProjectStepWork holds IsFix as a string.
        /// </summary>
        public int IsFix { get; set; }

        public int FixingOrder { get; set; }

        public Nullable<decimal> FinalScore { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so it reads DateTime.MinValue if never assigned.
        /// </summary>
        public System.DateTime SelectedDate { get; set; }

        /// <summary>
        /// Strings rather than numbers, so readers must parse them before doing any arithmetic.
        /// </summary>
        public string RemainingHours { get; set; }

        public string HoursPctUsage { get; set; }

        public string AreaName { get; set; }

        #endregion
    }
}
