/*
 * Flattened row for showing contract event steps as a tree. Each row has its id, an optional
 * parent, a Level and a HierachizedName, plus the step's own fields and its status title and
 * colour copied in for display.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOContractEventStepTreeView
    {
        public string HierachizedName { get; set; }
        public Nullable<int> Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string Name { get; set; }
        public Nullable<int> Level { get; set; }
        public string StepType { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<DateTime> DisabledAt { get; set; }
        public string DisabledBy { get; set; }
        /// <summary>
        /// Plain bool, so it stays false unless whatever fills the row sets it.
        /// </summary>
        public bool IsGroupHeader { get; set; }
        public int ContractEventId { get; set; }
        public int EventStepStatusId { get; set; }
        public Nullable<DateTime> Target { get; set; }
        public string Note { get; set; }
        public int StepOrder { get; set; }

        public string EventStepStatusTitle { get; set; }
        public string EventStepStatusBgColor { get; set; }
        public string Resource { get; set; }
    }
}
