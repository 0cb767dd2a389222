/*
 * Describes one step of a contract event, linked by ContractEventId and a status id, with a name,
 * a note, an optional target date, a StepOrder position and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOContractEventStep
    {
        public int Id { get; set; }
        public int ContractEventId { get; set; }
        /// <summary>
        /// Nullable, unlike the other ids, so a step need not have a parent.
        /// </summary>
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
    }
}
