/*
 * Reusable step definition that belongs to one EventTemplate and one step status. Steps can nest
 * through the nullable ParentId and carry self-referencing navigations: EventStepTemplate1 is a
 * single step and EventStepTemplate2 a collection. Predecessor links, assigned resources and
 * people to warn on delay are separate link rows held in collections on each step.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class EventStepTemplate
    {
        public int Id { get; set; }
        /// <summary>
        /// Nullable, so a step need not have a parent.
        /// </summary>
        public int? ParentId { get; set; }
        public int EventTemplateId { get; set; }
        public int EventStepStatusId { get; set; }
        public string StepType { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public int DaysToFinish { get; set; }
        /// <summary>
        /// Optional fixed date, null until set.
        /// </summary>
        public DateTime? Target { get; set; }
        /// <summary>
        /// Sort value among steps; every new step starts at 0, so steps stay tied until one is
        /// given an order.
        /// </summary>
        public int StepOrder { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }

        public virtual ICollection<EventStepTemplate> EventStepTemplate2 { get; set; }
        public virtual ICollection<EventStepTemplatePredecessor> EventStepTemplatePredecessor { get; set; }
        public virtual ICollection<EventStepTemplatePredecessor> EventStepTemplatePredecessor1 { get; set; }
        public virtual ICollection<EventStepTemplateResource> EventStepTemplateResource { get; set; }
        public virtual ICollection<EventStepTemplateWarnWhenDelayed> EventStepTemplateWarnWhenDelayed { get; set; }
        public virtual ContractEventStepStatus ContractEventStepStatus { get; set; }
        public virtual EventStepTemplate EventStepTemplate1 { get; set; }
        public virtual EventTemplate EventTemplate { get; set; }

        public EventStepTemplate()
        {
            // StepType is a free string; "S" is only the starting value and nothing here checks
            // it.
            this.StepType = "S";
            this.DaysToFinish = 0;
            this.StepOrder = 0;
            // Local clock time, not UTC.
            this.CreatedAt = System.DateTime.Now;
            // Collections start empty so callers can add children and links to a new step without
            // a null check.
            this.EventStepTemplate2 = new List<EventStepTemplate>();
            this.EventStepTemplatePredecessor = new List<EventStepTemplatePredecessor>();
            this.EventStepTemplateResource = new List<EventStepTemplateResource>();
            this.EventStepTemplateWarnWhenDelayed = new List<EventStepTemplateWarnWhenDelayed>();
        }
    }
}
