/*
 * Holds one project step as stored under a baseline. BaselineId and ProjectStepId identify which
 * step in which baseline, and the rest holds the step's tree position, status, dates, flags, work
 * and cost figures, ordering and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStepBaseline
{
    public class DTOProjectStepBaseline
    {
        public int Id { get; set; }
        public int BaselineId { get; set; }
        public int ProjectStepId { get; set; }
        public Nullable<int> ParentId { get; set; }
        public int ProjectId { get; set; }
        public int ProjectStepStatusId { get; set; }
        public string StepType { get; set; }
        public string Name { get; set; }
        public Nullable<System.DateTime> StartDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        /// <summary>
        /// IsManualSchedule, Publish, Testeable and the Outstanding text are strings, not bools.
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
        /// <summary>
        /// EstimatedWork sits beside TimeUnitId and a separate EstimatedWorkInHour, and this class
        /// does no conversion between them.
        /// </summary>
        public int TimeUnitId { get; set; }
        public decimal EstimatedWorkInHour { get; set; }
        public decimal RealizedWorkInHour { get; set; }
        public decimal EstimatedCost { get; set; }
        /// <summary>
        /// The cost amounts are decimals with no currency of their own; CurrencyId is the only
        /// currency field.
        /// </summary>
        public int CurrencyId { get; set; }
        public Nullable<System.DateTime> EstimatedCostDate { get; set; }
        public string EstimatedCostRationale { get; set; }
        public decimal RealizedCost { get; set; }
        /// <summary>
        /// OrderBy and ThenBy are two int sort keys, both 0 when unset.
        /// </summary>
        public int OrderBy { get; set; }
        public int ThenBy { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    }
}
