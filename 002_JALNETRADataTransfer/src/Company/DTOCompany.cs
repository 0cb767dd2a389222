/*
 * Holds a company's descriptive, contract and audit fields as settable properties with no
 * behavior; TaxId is a string and is the only field that looks like a key.
 */
using System;

namespace JALNETRA.DataTransfer.Company
{
    public class DTOCompany
    {
        public string TaxId { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Contact { get; set; }
        public string ContractId { get; set; }
        public string LogoUrl { get; set; }
        public string LastAuditBy { get; set; }
        /// <summary>
        /// Nullable, so a company with no recorded audit carries null rather than a date.
        /// </summary>
        public DateTime? LastAuditDate { get; set; }
        public string ValidationKey { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
    }
}
