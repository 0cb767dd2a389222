/*
 * Describes one action recorded against a contract event step. It holds a description, outstanding
 * text, an optional target date, an IsOfficial flag kept as a string, and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOContractEventStepAction
    {
        public int Id { get; set; }
        public int ContractEventStepId { get; set; }
        public string Description { get; set; }
        public string Outstanding { get; set; }
        public Nullable<System.DateTime> Target { get; set; }
        public string IsOfficial { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// The creation time is named CreationAt here, not CreatedAt, so mapping code must use this
        /// name.
        /// </summary>
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    }
}
