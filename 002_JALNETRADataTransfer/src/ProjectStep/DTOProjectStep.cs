/*
 * Carries one project step: its place in the step tree, its schedule, progress, estimated and
 * realized work and cost, and audit fields. Unlike the baseline copy, ProjectId, OrderBy and
 * ThenBy are nullable here, and it adds ProjectStepCostCalcMethodId and DaysUntilEnd.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStep
{
    public class DTOProjectStep
    {
        #region Property

        public int Id { get; set; }

        public Nullable<int> ParentId { get; set; }

        /// <summary>
        /// Nullable, so a step can be held here without a project key.
        /// </summary>
        public Nullable<int> ProjectId { get; set; }

        public int ProjectStepStatusId { get; set; }

        public string Name { get; set; }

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

        /// <summary>
        /// Both sort keys may be null, so readers that order steps by them have to handle that
        /// case.
        /// </summary>
        public Nullable<int> OrderBy { get; set; }

        public Nullable<int> ThenBy { get; set; }

        public string CreatedBy { get; set; }

        public System.DateTime CreationAt { get; set; }

        public string DisabledBy { get; set; }

        public Nullable<System.DateTime> DisabledAt { get; set; }

        public decimal RealizedWorkInHour { get; set; }

        public decimal RealizedCost { get; set; }

        public int ProjectStepCostCalcMethodId { get; set; }

        public string IsManualSchedule { get; set; }

        /// <summary>
        /// Plain int with no computation in this class; whatever sets it decides how it is worked
        /// out.
        /// </summary>
        public int DaysUntilEnd { get; set; }

        #endregion
    }
}
