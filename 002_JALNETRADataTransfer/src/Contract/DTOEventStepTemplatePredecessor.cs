/*
 * Records that one event step template depends on another, both given by id. It also holds a
 * rationale, audit fields and an EventStepTemplateName for display.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOEventStepTemplatePredecessor
    {
        public int Id { get; set; }
        public int EventStepTemplateId { get; set; }
        public int EventStepTemplatePredecessorId { get; set; }
        public string Rationale { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string EventStepTemplateName { get; set; }
    }
}
