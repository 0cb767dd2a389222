/*
 * Assigns a resource, held as a string ResourceId, to one event step through EventStepId, and
 * records who made the assignment.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class EventStepResource
    {
        public int Id { get; set; }
        public int EventStepId { get; set; }
        public string ResourceId { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }

        public virtual ContractEventStep ContractEventStep { get; set; }

        public EventStepResource()
        {
            // Local clock time at construction.
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
