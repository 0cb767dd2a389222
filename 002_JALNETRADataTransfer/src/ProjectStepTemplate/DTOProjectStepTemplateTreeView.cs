/*
 * Holds one template step as a tree row, with position fields (HierachizedName, Level, Thread,
 * IsGroupHeader), the step fields, and status and unit display values. It has no NrLine, realized
 * figures or diff fields. It types the owner as ProjectId and carries dates and progress that the
 * template step itself lacks.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStepTemplate
{
    public class DTOProjectStepTemplateTreeView
    {
        #region Property

        public string HierachizedName { get; set; }

        public Nullable<int> Id { get; set; }

        public Nullable<int> ParentId { get; set; }

        public string Name { get; set; }

        public Nullable<int> Level { get; set; }

        /// <summary>
        /// Long, unlike the int Level and ids.
        /// </summary>
        public Nullable<long> Thread { get; set; }

        public string Description { get; set; }

        public string Active { get; set; }

        public System.DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public Nullable<System.DateTime> DisabledAt { get; set; }

        public string DisabledBy { get; set; }

        /// <summary>
        /// A plain bool set by the row's source; nothing here derives it from ParentId or Level.
        /// </summary>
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

        /// <summary>
        /// Nullable here, though the template step's own OrderBy and ThenBy are required ints.
        /// </summary>
        public Nullable<int> OrderBy { get; set; }

        public Nullable<int> ThenBy { get; set; }

        public string ProjectStepStatusTitle { get; set; }

        public string ProjectStepStatusBgColor { get; set; }

        public string TimeUnitAcronym { get; set; }

        /// <summary>
        /// A single string, not a collection.
        /// </summary>
        public string Resource { get; set; }
        #endregion
    }
}
