/*
 * Holds one project step as captured in a baseline. It repeats the step's tree, schedule,
 * progress, work and cost fields next to the baseline and step keys. Every property is a public
 * auto-property with no checks, so any consistency between fields is up to the code that fills it.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectBaseline
{
    public class DTOProjectStepBaseline
    {
        #region Property

        public int Id { get; set; }

        public int BaselineId { get; set; }

        /// <summary>
        /// Key of the step this row was taken from; Id is this row's own key, and BaselineId ties
        /// the row to a baseline.
        /// </summary>
        public int ProjectStepId { get; set; }

        /// <summary>
        /// Nullable, so a step with no parent holds null rather than zero.
        /// </summary>
        public Nullable<int> ParentId { get; set; }

        public int ProjectId { get; set; }

        public int ProjectStepStatusId { get; set; }

        public string StepType { get; set; }

        public string Name { get; set; }

        public Nullable<System.DateTime> StartDate { get; set; }

        public Nullable<System.DateTime> EndDate { get; set; }

        /// <summary>
        /// Stored as a string rather than a bool, like the other flag-like fields below; this class
        /// does not fix which values they take.
        /// </summary>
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

        public Nullable<System.DateTime> EstimatedCostDate { get; set; }

        public string EstimatedCostRationale { get; set; }

        public decimal RealizedCost { get; set; }

        public int OrderBy { get; set; }

        public int ThenBy { get; set; }

        public string CreatedBy { get; set; }

        public System.DateTime CreationAt { get; set; }

        public string DisabledBy { get; set; }

        public Nullable<System.DateTime> DisabledAt { get; set; }

        #endregion
    }
}
