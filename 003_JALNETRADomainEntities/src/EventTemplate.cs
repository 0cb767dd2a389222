/*
 * Named step template for one Instance and one ContractType; it holds its step definitions in
 * EventStepTemplate and related events in ContractEvent.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class EventTemplate
    {
        public int Id { get; set; }
        public int InstanceId { get; set; }
        public int ContractTypeId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// String flag set to "Y" by the constructor; nothing here limits its values.
        /// </summary>
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }

        public virtual ICollection<ContractEvent> ContractEvent { get; set; }
        public virtual ICollection<EventStepTemplate> EventStepTemplate { get; set; }
        public virtual ContractType ContractType { get; set; }
        public virtual Instance Instance { get; set; }

        public EventTemplate()
        {
            this.Active = "Y";
            // This entity uses CreationAt rather than CreatedAt; it is stamped with local time.
            this.CreationAt = System.DateTime.Now;
            // Both collections start empty so steps and events can be added to a new template
            // directly.
            this.ContractEvent = new List<ContractEvent>();
            this.EventStepTemplate = new List<EventStepTemplate>();
        }
    }
}
