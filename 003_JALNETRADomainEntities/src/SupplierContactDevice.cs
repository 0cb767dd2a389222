/*
 * Stores one contact value, such as a number or address string, for a supplier contact. The value
 * is typed by ContactTypeId and starts active.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class SupplierContactDevice
    {
        public SupplierContactDevice()
        {
            this.Active = "Y";

        }
        public int Id { get; set; }
        public int SupplierContactId { get; set; }
        /// <summary>
        /// ContactTypeId and SupplierContactId are non-nullable, so every device names both a
        /// contact and a type.
        /// </summary>
        public int ContactTypeId { get; set; }
        public string Value { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    
        public virtual ContactType ContactType { get; set; }
        public virtual SupplierContact SupplierContact { get; set; }
    }
}
