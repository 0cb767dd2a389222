/*
 * Represents a named contact of an area, keyed to it by AreaId, with its own devices. New
 * instances start with Active "Y" and an empty AreaContactDevice list, while CreatedAt is left at
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class AreaContact
    {
        public int Id { get; set; }
        public int AreaId { get; set; }
        public string Name { get; set; }
        public string JobFunction { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public virtual ICollection<AreaContactDevice> AreaContactDevice { get; set; }
        public virtual Area Area { get; set; }

        public AreaContact()
        {
            this.Active = "Y";
            this.AreaContactDevice = new List<AreaContactDevice>();
        }
    }
}
