/*
 * Describes one location in a country with its Gmt, State, DlstStart and DlstEnd values and audit
 * columns. It also holds the holidays and suppliers tied to it. The constructor marks it active
 * and starts both collections as empty lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class Location
    {
        public Location()
        {
            this.Active = "Y";

            this.Holiday = new List<Holiday>();
            this.Supplier = new List<Supplier>();
        }
        public int Id { get; set; }
        public int CountryId { get; set; }
        public string Name { get; set; }
        public string Gmt { get; set; }
        public string State { get; set; }
        /// <summary>
        /// DlstStart and DlstEnd are both nullable and are set apart from each other, so a location
        /// can have one, both or neither.
        /// </summary>
        public Nullable<System.DateTime> DlstStart { get; set; }
        public Nullable<System.DateTime> DlstEnd { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual ICollection<Holiday> Holiday { get; set; }
        public virtual ICollection<Supplier> Supplier { get; set; }
        public virtual Country Country { get; set; }
    }
}
