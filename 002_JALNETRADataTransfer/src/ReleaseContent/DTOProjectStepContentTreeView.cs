/*
 * Row shape for a tree of project steps: the first block repeats the tree fields shared by the
 * other tree views, the second holds the step's schedule, work, cost and status with their display
 * text and colors, and the last adds the resource, realized figures and two check flags. Every
 * field is a plain settable property, so nothing keeps the percentages, hours and costs consistent
 * with one another. Checkable and IsCheckedContent are plain bools that read as false when unset.
 */
using System;

namespace JALNETRA.DataTransfer.ReleaseContent
{
    public class DTOProjectStepContentTreeView
    {
        public string HierachizedName { get; set; }
        public int? Id { get; set; }
        public int? ParentId { get; set; }
        public string Name { get; set; }
        public int? Level { get; set; }
        public long? Thread { get; set; }
        public string Description { get; set; }
        public string Active { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public string DisabledBy { get; set; }
        public bool IsGroupHeader { get; set; }

        public int ProjectId { get; set; }
        public int ProjectStepStatusId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Note { get; set; }
        public string Outstanding { get; set; }
        public string UnitTestScript { get; set; }
        public string Publish { get; set; }
        public string Testeable { get; set; }
        public decimal CalculatedPctCompleted { get; set; }
        public decimal ResourcePctCompleted { get; set; }
        /// <summary>
        /// EstimatedWork sits beside TimeUnitId and EstimatedWorkInHour as separate values, and
        /// nothing here converts one into the other.
        /// </summary>
        public decimal EstimatedWork { get; set; }
        public int TimeUnitId { get; set; }
        public decimal EstimatedWorkInHour { get; set; }
        public decimal EstimatedCost { get; set; }
        public int CurrencyId { get; set; }
        public DateTime? EstimatedCostDate { get; set; }
        public string EstimatedCostRationale { get; set; }
        public int? OrderBy { get; set; }
        public int? ThenBy { get; set; }
        public string ProjectStepStatusTitle { get; set; }
        public string ProjectStepStatusBgColor { get; set; }
        public string TimeUnitAcronym { get; set; }

        public string Resource { get; set; }
        /// <summary>
        /// Nullable, unlike the estimated figures above, so a step without realized work or cost
        /// carries null rather than 0.
        /// </summary>
        public decimal? RealizedWorkInHour { get; set; }
        public decimal? RealizedCost { get; set; }
        public bool Checkable { get; set; }
        public bool IsCheckedContent { get; set; }
    }
}
