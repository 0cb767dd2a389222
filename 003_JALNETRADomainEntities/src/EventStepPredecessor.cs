/*
 * Link row between two event steps, given by EventStepId and EventStepPredecessorId, with a
 * free-text Rationale and its creator.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class EventStepPredecessor
    {
        public int Id { get; set; }
        public int EventStepId { get; set; }
        public int EventStepPredecessorId { get; set; }
        public string Rationale { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }

        public virtual ContractEventStep ContractEventStep { get; set; }

        public EventStepPredecessor()
        {
            // Takes local clock time, not UTC, at the moment the object is built.
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
