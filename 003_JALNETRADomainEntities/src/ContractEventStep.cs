/*
 * Models one step of a contract event, positioned by StepOrder and typed by a StepType string,
 * with an optional ParentId so that steps can nest. ContractEventStep1 is a single step and
 * ContractEventStep2 a collection of steps, which gives one upward and many downward links within
 * the same class. Each step also owns collections of actions, predecessors, resources and delay
 * warnings. The constructor creates all five lists empty so they can be filled at once.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class ContractEventStep
    {
        public int Id { get; set; }
        public int ContractEventId { get; set; }
        public Nullable<int> ParentId { get; set; }
        public int EventStepStatusId { get; set; }
        public string StepType { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public Nullable<System.DateTime> Target { get; set; }
        public int StepOrder { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public virtual ICollection<ContractEventStepAction> ContracEventStepAction { get; set; }
        public virtual ICollection<ContractEventStep> ContractEventStep2 { get; set; }
        public virtual ICollection<EventStepPredecessor> EventStepPredecessor { get; set; }
        public virtual ICollection<EventStepResource> EventStepResource { get; set; }
        public virtual ICollection<EventStepWarnWhenDelayed> EventStepWarnWhenDelayed { get; set; }
        public virtual ContractEvent ContractEvent { get; set; }
        public virtual ContractEventStep ContractEventStep1 { get; set; }
        public virtual ContractEventStepStatus ContractEventStepStatus { get; set; }

        public ContractEventStep()
        {
            // New steps start with StepType "S" and StepOrder 0, so two new steps under one event
            // both have order 0 until they are renumbered.
            this.StepType = "S";
            this.StepOrder = 0;
            this.CreatedAt = System.DateTime.Now;
            this.ContracEventStepAction = new List<ContractEventStepAction>();
            this.ContractEventStep2 = new List<ContractEventStep>();
            this.EventStepPredecessor = new List<EventStepPredecessor>();
            this.EventStepResource = new List<EventStepResource>();
            this.EventStepWarnWhenDelayed = new List<EventStepWarnWhenDelayed>();
        }
    }
}
