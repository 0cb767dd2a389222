/*
 * Carries one step of a project template: tree position, status, text fields, estimated work and
 * cost, order and audit fields. Unlike a project step, it has no dates or progress, and OrderBy
 * and ThenBy are required ints.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStepTemplate
{
    public class DTOProjectStepTemplate
    {
        #region Property

        public int Id { get; set; }

        /// <summary>
        /// Null when the template step has no parent.
        /// </summary>
        public Nullable<int> ParentId { get; set; }

        public int ProjectTemplateId { get; set; }

        public int ProjectStepStatusId { get; set; }

        public string Name { get; set; }

        public string Note { get; set; }

        public string Outstanding { get; set; }

        public string UnitTestScript { get; set; }

        public string Publish { get; set; }

        public string Testeable { get; set; }

        public decimal EstimatedWork { get; set; }

        public int TimeUnitId { get; set; }

        /// <summary>
        /// Kept beside EstimatedWork and TimeUnitId; nothing here converts one to the other.
        /// </summary>
        public decimal EstimatedWorkInHour { get; set; }

        public decimal EstimatedCost { get; set; }

        public int CurrencyId { get; set; }

        public int OrderBy { get; set; }

        public int ThenBy { get; set; }

        public string CreatedBy { get; set; }

        public System.DateTime CreationAt { get; set; }

        public string DisabledBy { get; set; }

        public Nullable<System.DateTime> DisabledAt { get; set; }

        #endregion
    }
}
