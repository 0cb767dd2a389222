/*
 * Flat row shape for showing template steps as a tree: besides the step fields it carries Level,
 * IsGroupHeader and HierachizedName, the status title and background color, and Resource and
 * PredecessorStepId as plain strings.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class EventStepTemplateTreeView
    {
        public string HierachizedName { get; set; }
        /// <summary>
        /// Id, ParentId, Level and DaysToFinish are nullable here, so readers must handle rows
        /// where they are missing.
        /// </summary>
        public Nullable<int> Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string Name { get; set; }
        public Nullable<int> Level { get; set; }
        public Nullable<int> DaysToFinish { get; set; }
        public string StepType { get; set; }
        /// <summary>
        /// No constructor sets this, so it stays DateTime.MinValue unless assigned.
        /// </summary>
        public System.DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string DisabledBy { get; set; }
        public bool IsGroupHeader { get; set; }
        public int EventTemplateId { get; set; }
        public int EventStepStatusId { get; set; }
        public Nullable<System.DateTime> Target { get; set; }
        public string Note { get; set; }
        public int StepOrder { get; set; }
        public string EventStepStatusTitle { get; set; }
        public string EventStepStatusBgColor { get; set; }
        public string Resource { get; set; }
        public string PredecessorStepId { get; set; }
    }
}
