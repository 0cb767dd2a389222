/*
 * Holds one supplier keyed by TaxId, with its location, name, fantasy name, address, active flag
 * and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.Supplier
{
    public class DTOSupplier
    {
        public string TaxId { get; set; }
        public int LocationId { get; set; }
        public string OriginTaxId { get; set; }
        public string Name { get; set; }
        public string FantasyName { get; set; }
        public string Address { get; set; }
        public string ZipCode { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }        
        /// <summary>
        /// SupplierContact is a single string, not a list of DTOSupplierContact objects, and
        /// LocationName carries display text for LocationId.
        /// </summary>
        public string SupplierContact { get; set; }
        public string LocationName { get; set; }
    }
}
