/*
 * Holds one contact person of a supplier, linked by SupplierTaxId, with a job function, an active
 * flag and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.Supplier
{
    public class DTOSupplierContact
    {
        public int Id { get; set; }
        public string SupplierTaxId { get; set; }
        public string Name { get; set; }
        public string JobFunction { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        /// <summary>
        /// The contact's devices are carried as one string, not as DTOSupplierContactDevice
        /// objects.
        /// </summary>
        public string SupplierContactDevices { get; set; }
    }
}
