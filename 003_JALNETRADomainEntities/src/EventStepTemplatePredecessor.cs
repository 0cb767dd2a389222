/*
 * Dependency row that holds two template step Ids and two EventStepTemplate navigations, plus an
 * optional Rationale and its creator.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class EventStepTemplatePredecessor
    {
        public int Id { get; set; }
        public int EventStepTemplateId { get; set; }
        public int EventStepTemplatePredecessorId { get; set; }
        public string Rationale { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }

        public virtual EventStepTemplate EventStepTemplate { get; set; }
        public virtual EventStepTemplate EventStepTemplatePredecessor1 { get; set; }

        public EventStepTemplatePredecessor()
        {
            // Local clock time at construction.
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
