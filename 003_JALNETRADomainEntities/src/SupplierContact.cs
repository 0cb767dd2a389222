/*
 * Describes one named contact person at a supplier, with a job function and audit columns, and
 * holds that person's contact devices. A new contact starts active with an empty device list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class SupplierContact
    {
        public SupplierContact()
        {
            this.Active = "Y";

            this.SupplierContactDevice = new List<SupplierContactDevice>();
        }
        public int Id { get; set; }
        /// <summary>
        /// SupplierTaxId is a string that matches Supplier.TaxId, not an int id.
        /// </summary>
        public string SupplierTaxId { get; set; }
        public string Name { get; set; }
        public string JobFunction { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual ICollection<SupplierContactDevice> SupplierContactDevice { get; set; }
        public virtual Supplier Supplier { get; set; }
    }
}
