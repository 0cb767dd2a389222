/*
 * Links a prioritization item to a system by ids. It holds an IsVendorBacklog flag and a
 * VendorTicketId, both as strings, plus audit fields and display names for the system entity and
 * user.
 */
using System;

namespace JALNETRA.DataTransfer.PrioritizationItemSystem
{
    public class DTOPrioritizationItemSystem
    {
        public int PrioritizationItemId { get; set; }
        public int SystemId { get; set; }
        public string IsVendorBacklog { get; set; }
        public string VendorTicketId { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string SystemEntityName { get; set; }
        public string SystemUserName { get; set; }
    }
}
