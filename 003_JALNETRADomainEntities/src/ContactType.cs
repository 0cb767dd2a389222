/*
 * Describes a contact type by Id, Name and Description, and holds the area and supplier contact
 * devices that point to it. The constructor gives both collections empty lists, so devices can be
 * added to a new instance without a null check.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ContactType
    {
        public ContactType()
        {

this.AreaContactDevice = new List<AreaContactDevice>();
            this.SupplierContactDevice = new List<SupplierContactDevice>();
}
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public virtual ICollection<AreaContactDevice> AreaContactDevice { get; set; }
        public virtual ICollection<SupplierContactDevice> SupplierContactDevice { get; set; }
    }
}
