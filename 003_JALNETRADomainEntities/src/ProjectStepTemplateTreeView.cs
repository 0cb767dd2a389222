/*
 * Hierarchical display row for a step template, with position (HierachizedName, Level, Thread,
 * IsGroupHeader) and the step fields that ProjectStepTreeView also has. It also carries status
 * title and colour, a time unit acronym and a single Resource text. It carries dates and
 * percent-complete values that ProjectStepTemplate itself lacks, so those hold whatever the filler
 * supplies. There is no logic; non-nullable members stay at their defaults until set.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class ProjectStepTemplateTreeView
    {
        #region Project Step Template

        public string HierachizedName { get; set; }

        /// <summary>
        /// Id and ParentId are nullable, so a row may have no key; code that joins on them must
        /// handle null.
        /// </summary>
        public int? Id { get; set; }

        public int? ParentId { get; set; }

        public string Name { get; set; }

        public int? Level { get; set; }

        /// <summary>
        /// Thread is a nullable long, wider than the int Ids.
        /// </summary>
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

        /// <summary>
        /// OrderBy and ThenBy are nullable here even though ProjectStepTemplate stores them as
        /// non-nullable ints.
        /// </summary>
        public int? OrderBy { get; set; }

        public int? ThenBy { get; set; }

        #endregion

        #region Project Step Template (others)

        public string ProjectStepStatusTitle { get; set; }

        public string ProjectStepStatusBgColor { get; set; }

        public string TimeUnitAcronym { get; set; }

        #endregion

        #region Project Step Resource & Work (others)
        /// <summary>
        /// Resource is one string, so several resources must already be combined into it by the
        /// filler.
        /// </summary>
        public string Resource { get; set; }

        #endregion
    }
}
