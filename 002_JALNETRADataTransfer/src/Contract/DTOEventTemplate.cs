/*
 * Carries one event template tied to an instance and a contract type, with its text, audit fields
 * and both links' display names.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOEventTemplate
    {
        public int Id { get; set; }

        public int InstanceId { get; set; }

        public int ContractTypeId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string Active { get; set; }

        public string CreatedBy { get; set; }

        /// <summary>
        /// Named CreationAt, not CreatedAt as in the other DTOs; mappings must match this name.
        /// </summary>
        public DateTime CreationAt { get; set; }

        public string DisabledBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        public string ContractTypeTitle { get; set; }

        public string InstanceName { get; set; }
    }
}
