/*
 * Records one event on a contract, tied by id to a template, a trigger and a status, with an
 * optional Target date and a list of ContractEventStep children. The constructor stamps EventDate
 * and CreatedAt with two separate DateTime.Now calls, so the two values can differ slightly. It
 * sets ContractId to 0, the same as the int default, so the event has no contract id until one is
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class ContractEvent
    {
        public int Id { get; set; }
        public int EventTemplateId { get; set; }
        public int EventTriggerId { get; set; }
        public int EventStatusId { get; set; }
        public System.DateTime EventDate { get; set; }
        public string Comments { get; set; }
        public Nullable<System.DateTime> Target { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public int ContractId { get; set; }
        public virtual ICollection<ContractEventStep> ContractEventStep { get; set; }
        public virtual Contract Contract { get; set; }
        public virtual ContractEventStepStatus ContractEventStepStatus { get; set; }
        public virtual EventTemplate EventTemplate { get; set; }
        public virtual EventTrigger EventTrigger { get; set; }

        public ContractEvent()
        {
            this.EventDate = System.DateTime.Now;
            this.CreatedAt = System.DateTime.Now;
            this.ContractId = 0;
            this.ContractEventStep = new List<ContractEventStep>();
        }
    }
}
