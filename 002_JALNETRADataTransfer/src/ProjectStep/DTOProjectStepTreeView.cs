/*
 * Holds one row of the project step tree. It carries tree position fields (HierachizedName,
 * NrLine, Level, Thread, IsGroupHeader), the step's schedule, work and cost fields, status and
 * unit display values, and estimate-versus-realized differences. The class computes nothing, so
 * the Diff fields and counts are only as accurate as the source that sets them.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStep
{
    public class DTOProjectStepTreeView
    {
        #region Property

        public string HierachizedName { get; set; }

        public Nullable<int> NrLine { get; set; }

        public Nullable<int> Id { get; set; }

        public Nullable<int> ParentId { get; set; }

        public string Name { get; set; }

        public Nullable<int> Level { get; set; }

        /// <summary>
        /// Long, unlike the int position fields next to it.
        /// </summary>
        public Nullable<long> Thread { get; set; }

        public string Description { get; set; }

        public string Active { get; set; }

        public System.DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public Nullable<System.DateTime> DisabledAt { get; set; }

        public string DisabledBy { get; set; }

        public bool IsGroupHeader { get; set; }

        public int ProjectId { get; set; }

        public int ProjectStepStatusId { get; set; }

        public Nullable<System.DateTime> StartDate { get; set; }

        public Nullable<System.DateTime> EndDate { get; set; }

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

        public decimal EstimatedCost { get; set; }

        public int CurrencyId { get; set; }

        public Nullable<System.DateTime> EstimatedCostDate { get; set; }

        public string EstimatedCostRationale { get; set; }

        public Nullable<int> OrderBy { get; set; }

        public Nullable<int> ThenBy { get; set; }

        public string ProjectStepStatusTitle { get; set; }

        public string ProjectStepStatusBgColor { get; set; }

        public string TimeUnitAcronym { get; set; }

        public string Resource { get; set; }

        public string ResourceInCharge { get; set; }

        /// <summary>
        /// Realized work and cost are nullable here while the estimates above are not, so a row may
        /// carry no realized figures.
        /// </summary>
        public Nullable<decimal> RealizedWorkInHour { get; set; }

        public Nullable<decimal> RealizedCost { get; set; }

        public string IsManualSchedule { get; set; }

        /// <summary>
        /// The difference fields are plain decimals filled by whoever builds the row; none of them
        /// is derived from the estimate and realized fields in this class.
        /// </summary>
        public decimal DiffEstimatedWork { get; set; }

        public decimal DiffEstimatedWorkPct { get; set; }

        public decimal DiffCost { get; set; }

        public decimal DiffCostPct { get; set; }

        /// <summary>
        /// The count is kept apart from ResourceConstraint, and nothing here ties the two together.
        /// </summary>
        public int ResourceConstraintCount { get; set; }

        public string ResourceConstraint { get; set; }

        /// <summary>
        /// A single string, not a collection of ids.
        /// </summary>
        public string PredecessorStepId { get; set; }

        public int DaysUntilEnd { get; set; }

        #endregion
    }
}
