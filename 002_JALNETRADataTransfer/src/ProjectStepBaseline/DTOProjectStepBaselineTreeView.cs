/*
 * Flattened tree row comparing one project step across two baselines. Fields suffixed 1 and 2 hold
 * the two sides, and a Diff field sits beside each pair. HierachizedName, ParentId and Level place
 * the row in the tree.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStepBaseline
{
    public class DTOProjectStepBaselineTreeView
    {
        public string HierachizedName { get; set; }
        public Nullable<int> Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string Name { get; set; }
        public Nullable<int> Level { get; set; }
        public string Active { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<DateTime> DisabledAt { get; set; }
        public string DisabledBy { get; set; }
        /// <summary>
        /// Plain bool, false unless set.
        /// </summary>
        public bool IsGroupHeader { get; set; }
        public int ProjectId { get; set; }
        public int ProjectStepId { get; set; }
        /// <summary>
        /// Status ids and colours also come in pairs for the two sides, with StatusBgColor and
        /// Status as single values beside them.
        /// </summary>
        public int ProjectStepStatusId1 { get; set; }
        public string ProjectStepStatusATitle { get; set; }
        public int ProjectStepStatusId2 { get; set; }
        public string ProjectStepStatus2Title { get; set; }
        public string StepType { get; set; }
        public Nullable<DateTime> BaselineId1 { get; set; }
        public Nullable<DateTime> BaselineId2 { get; set; }
        public decimal CalculatedPctCompleted1 { get; set; }
        public decimal CalculatedPctCompleted2 { get; set; }
        /// <summary>
        /// Each Diff is a separate settable property that this class does not compute from the 1
        /// and 2 values, so whatever fills the row must keep them consistent.
        /// </summary>
        public decimal CalculatedPctCompletedDiff { get; set; }
        public decimal ResourcePctCompleted1 { get; set; }
        public decimal ResourcePctCompleted2 { get; set; }
        public decimal ResourcePctCompletedDiff { get; set; }
        public decimal EstimatedWork1 { get; set; }
        public decimal EstimatedWork2 { get; set; }
        public decimal EstimatedWorkDiff { get; set; }
        /// <summary>
        /// One TimeUnitId and one CurrencyId cover both sides, unlike the per-side figures.
        /// </summary>
        public int TimeUnitId { get; set; }
        public decimal EstimatedWorkInHour1 { get; set; }
        public decimal EstimatedWorkInHour2 { get; set; }
        public decimal EstimatedWorkInHourDiff { get; set; }
        public decimal RealizedWorkInHour1 { get; set; }
        public decimal RealizedWorkInHour2 { get; set; }
        public decimal RealizedWorkInHourDiff { get; set; }
        public decimal EstimatedCost1 { get; set; }
        public decimal EstimatedCost2 { get; set; }
        public decimal EstimatedCostDiff { get; set; }
        public int CurrencyId { get; set; }
        /// <summary>
        /// EstimatedCostDate and EstimatedCostRationale are also single values, not per side.
        /// </summary>
        public Nullable<DateTime> EstimatedCostDate { get; set; }
        public string EstimatedCostRationale { get; set; }
        public decimal RealizedCost1 { get; set; }
        public decimal RealizedCost2 { get; set; }
        public decimal RealizedCostDiff { get; set; }
        /// <summary>
        /// OrderBy and ThenBy are int sort keys that read 0 when unset.
        /// </summary>
        public int OrderBy { get; set; }
        public int ThenBy { get; set; }
        public string ProjectStepStatusBgColor1 { get; set; }
        public string ProjectStepStatusBgColor2 { get; set; }
        public string StatusBgColor { get; set; }
        public string Status { get; set; }

    }
}
