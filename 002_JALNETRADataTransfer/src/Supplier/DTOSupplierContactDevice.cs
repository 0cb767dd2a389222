/*
 * Holds one contact channel of a supplier contact. SupplierContactId links it to the contact,
 * ContactTypeId gives the kind of channel, and Value holds the channel's text.
 */
using System;

namespace JALNETRA.DataTransfer.Supplier
{
    public class DTOSupplierContactDevice
    {
        public int Id { get; set; }
        public int SupplierContactId { get; set; }
        public int ContactTypeId { get; set; }
        public string Value { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    }
}
