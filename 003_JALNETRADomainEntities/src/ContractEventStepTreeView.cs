/*
 * Flattens a contract event step into one row for a tree display, where HierachizedName and Level
 * give its place in the hierarchy. The status title, status colour and a Resource string are
 * carried as plain values instead of navigation properties. Id, ParentId and Level are nullable,
 * and the empty constructor leaves IsGroupHeader false and CreatedAt at DateTime.MinValue.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class ContractEventStepTreeView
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
        public bool IsGroupHeader { get; set; }

        public int ContractEventId { get; set; }
        public int EventStepStatusId { get; set; }
        public Nullable<DateTime> Target { get; set; }
        public string Note { get; set; }
        public int StepOrder { get; set; }
        public string EventStepStatusTitle { get; set; }
        public string EventStepStatusBgColor { get; set; }
        public string Resource { get; set; }
        public ContractEventStepTreeView()
        {

        }
    }
}
