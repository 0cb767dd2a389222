/*
 * Hierarchical display row for one project step, combining its own fields with status text and
 * colour, resource names, realized work and cost, and several comparison and scheduling figures.
 * Position comes from NrLine, HierachizedName, Level, Thread, ParentId and IsGroupHeader. Every
 * value is a plain property; none of the differences, percentages or counts is computed here.
 * RealizedWorkInHour and RealizedCost are nullable in this row though non-nullable on ProjectStep,
 * so readers must allow for null.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectStepTreeView
    {
        public int? NrLine { get; set; }

        public string HierachizedName { get; set; }

        #region Project Step

        /// <summary>
        /// Id and ParentId are nullable, so a row may carry no key.
        /// </summary>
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

        public decimal EstimatedWork { get; set; }

        public int TimeUnitId { get; set; }

        public decimal EstimatedWorkInHour { get; set; }

        public decimal EstimatedCost { get; set; }

        public int CurrencyId { get; set; }

        public DateTime? EstimatedCostDate { get; set; }

        public string EstimatedCostRationale { get; set; }

        public int? OrderBy { get; set; }

        public int? ThenBy { get; set; }

        #endregion

        #region Project Step (others)

        public string ProjectStepStatusTitle { get; set; }

        public string ProjectStepStatusBgColor { get; set; }

        public string TimeUnitAcronym { get; set; }

        #endregion

        #region Project Step Resource & Work (others)

        public string Resource { get; set; }

        #endregion

        #region Project Step Work (others)

        public string ResourceInCharge { get; set; }

        /// <summary>
        /// Nullable here, unlike the same values on ProjectStep.
        /// </summary>
        public Decimal? RealizedWorkInHour { get; set; }

        public Decimal? RealizedCost { get; set; }
        
        public string NodeName { get; set; }

        #endregion

        #region Project Step

        public string IsManualSchedule { get; set; }

        #endregion

        #region (others)

        /// <summary>
        /// Each difference comes as an absolute value and a percentage field; both are stored
        /// separately and must be set together.
        /// </summary>
        public decimal DiffEstimatedWork { get; set; }

        public decimal DiffEstimatedWorkPct { get; set; }

        public decimal DiffCost { get; set; }

        public decimal DiffCostPct { get; set; }

        /// <summary>
        /// ResourceConstraintCount is a separate int beside the ResourceConstraint text, and
        /// nothing ties the two together.
        /// </summary>
        public int ResourceConstraintCount { get; set; }

        public string ResourceConstraint { get; set; }

        /// <summary>
        /// PredecessorStepId is a string, not an int, so it is handled as text.
        /// </summary>
        public string PredecessorStepId { get; set; }

        /// <summary>
        /// DaysUntilEnd is a plain int; nothing here keeps it non-negative.
        /// </summary>
        public int DaysUntilEnd { get; set; }

        #endregion
    }
}
