/*
 * Carries one row of an event step template tree, combining hierarchy fields, step scheduling
 * data, status display values and audit fields, with a flag marking group header rows.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOEventStepTemplateTreeView
    {
        public string HierachizedName { get; set; }

        public int? Id { get; set; }

        public int? ParentId { get; set; }

        public string Name { get; set; }

        public int? Level { get; set; }

        public int? DaysToFinish { get; set; }

        public string StepType { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        public string DisabledBy { get; set; }

        public bool IsGroupHeader { get; set; }

        public int EventTemplateId { get; set; }

        public int EventStepStatusId { get; set; }

        /// <summary>
        /// Target is nullable while StepOrder and EventStepStatusId are not, so an unset StepOrder
        /// reads 0.
        /// </summary>
        public DateTime? Target{ get; set; }

        public string Note { get; set; }

        public int StepOrder { get; set; }

        public string EventStepStatusTitle { get; set; }

        public string EventStepStatusBgColor { get; set; }

        public string Resource { get; set; }

        /// <summary>
        /// The predecessor and the resource are held as strings, not as typed ids or lists.
        /// </summary>
        public string PredecessorStepId { get; set; }
    }
}
