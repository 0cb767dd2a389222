/*
 * Links a prioritization item to a system, recording in IsVendorBacklog whether the item sits in a
 * vendor backlog and the vendor's ticket Id as a string, with DisabledBy and DisabledAt for
 * switching the link off.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class PrioritizationItemSystem
    {
        public int PrioritizationItemId { get; set; }
        public int SystemId { get; set; }
        public string IsVendorBacklog { get; set; }
        public string VendorTicketId { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    
        public virtual PrioritizationItem PrioritizationItem { get; set; }
        public virtual SystemEntity SystemEntity { get; set; }

        public PrioritizationItemSystem()
        {
            // Starts as "N"; VendorTicketId stays null until set.
            this.IsVendorBacklog = "N";
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
