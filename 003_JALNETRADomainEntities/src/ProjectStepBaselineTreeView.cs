using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    /// <summary>
    /// Side-by-side comparison row for one step, holding two versions of each measure (suffix 1 and
    /// 2) plus a Diff field for percent complete, work, hours and cost. Every value, including each
    /// Diff, is a plain settable property. The class does not compute differences or say which side
    /// is subtracted from which. Tree position comes from HierachizedName, Level, ParentId and
    /// IsGroupHeader as in the other tree rows.
    /// </summary>
    public class ProjectStepBaselineTreeView
    {
        public string HierachizedName { get; set; }

        #region Project Step

        /// <summary>
        /// Id and ParentId are nullable, while ProjectStepId is not, so rows can exist with no Id
        /// of their own.
        /// </summary>
        public int? Id { get; set; }

        public int? ParentId { get; set; }

        public string Name { get; set; }

        public int? Level { get; set; }

        public string Active { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        public string DisabledBy { get; set; }

        public bool IsGroupHeader { get; set; }

        public int ProjectId { get; set; }

        public int ProjectStepId { get; set; }

        public int ProjectStepStatusId1 { get; set; }

        public string ProjectStepStatusATitle { get; set; }

        public int ProjectStepStatusId2 { get; set; }

        public string ProjectStepStatus2Title { get; set; }

        public string StepType { get; set; }

        /// <summary>
        /// BaselineId1 and BaselineId2 are typed DateTime?, so they carry date values rather than
        /// integer keys.
        /// </summary>
        public DateTime? BaselineId1 { get; set; }

        public DateTime? BaselineId2 { get; set; }

        /// <summary>
        /// Each trio is version 1, version 2 and a stored difference; if one side changes, the Diff
        /// must be updated by the caller.
        /// </summary>
        public decimal CalculatedPctCompleted1 { get; set; }

        public decimal CalculatedPctCompleted2 { get; set; }

        public decimal CalculatedPctCompletedDiff { get; set; }

        public decimal ResourcePctCompleted1 { get; set; }

        public decimal ResourcePctCompleted2 { get; set; }

        public decimal ResourcePctCompletedDiff { get; set; }

        public decimal EstimatedWork1 { get; set; }

        public decimal EstimatedWork2 { get; set; }

        public decimal EstimatedWorkDiff { get; set; }

        /// <summary>
        /// TimeUnitId, CurrencyId, EstimatedCostDate and EstimatedCostRationale have a single value
        /// shared by both versions.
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

        public DateTime? EstimatedCostDate { get; set; }

        public string EstimatedCostRationale { get; set; }
        
        public decimal RealizedCost1 { get; set; }

        public decimal RealizedCost2 { get; set; }

        public decimal RealizedCostDiff { get; set; }

        public int OrderBy { get; set; }

        public int ThenBy { get; set; }

        /// <summary>
        /// Each version carries its own status Id, title and colour; StatusBgColor and Status below
        /// form a further, unnumbered pair.
        /// </summary>
        public string ProjectStepStatusBgColor1 { get; set; }

        public string ProjectStepStatusBgColor2 { get; set; }

        #endregion

        #region Project Step Baseline

        public string StatusBgColor { get; set; }

        public string Status { get; set; }

        #endregion
    }
}
