/*
 * Per-step counterpart of EventStepTemplateWarnWhenDelayed: a string ResourceId tied to one event
 * step through EventStepId.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class EventStepWarnWhenDelayed
    {
        public int Id { get; set; }
        public int EventStepId { get; set; }
        public string ResourceId { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }

        public virtual ContractEventStep ContractEventStep { get; set; }

        public EventStepWarnWhenDelayed()
        {
            // Local clock time at construction.
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
