/*
 * Records that one event step depends on another, naming both by id. It also holds a rationale,
 * audit fields and an EventStepName for display.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOEventStepPredecessor
    {
        public int Id { get; set; }
        public int EventStepId { get; set; }
        public int EventStepPredecessorId { get; set; }
        public string Rationale { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string EventStepName { get; set; }
    }
}
