/*
 * Describes one event on a contract, tied by ids to its template, trigger, status and contract,
 * with an event date, an optional target date and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOContractEvent
    {
        public int Id { get; set; }
        public int EventTemplateId { get; set; }
        public int EventTriggerId { get; set; }
        public int EventStatusId { get; set; }
        public System.DateTime EventDate { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// Target is nullable while EventDate is not, so an event may have no target date.
        /// </summary>
        public Nullable<System.DateTime> Target { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public int ContractId { get; set; }
    }
}
