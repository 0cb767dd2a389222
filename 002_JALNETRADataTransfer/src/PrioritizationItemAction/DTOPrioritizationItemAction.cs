/*
 * Describes one action on a prioritization item. It holds a description, an optional target date,
 * a string IsOfficial flag, audit fields, and the assigned resources packed into the ResourceIds
 * and ResourceNames strings.
 */
using System;

namespace JALNETRA.DataTransfer.PrioritizationItemAction
{
    public class DTOPrioritizationItemAction
    {
        public int Id { get; set; }
        public int PrioritizationItemId { get; set; }
        public string Description { get; set; }
        public Nullable<System.DateTime> Target { get; set; }
        public string IsOfficial { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string ResourceIds { get; set; }
        public string ResourceNames { get; set; }
    }
}
