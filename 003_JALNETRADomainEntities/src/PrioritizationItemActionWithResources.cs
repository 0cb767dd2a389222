/*
 * Flat view of a prioritization item action that gathers its resources into two string sequences,
 * ResourceIds and ResourceNames, beside the action's own fields.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class PrioritizationItemActionWithResources
    {
        public int Id { get; set; }
        public int PrioritizationItemId { get; set; }
        public string Description { get; set; }
        public Nullable<System.DateTime> Target { get; set; }
        /// <summary>
        /// Flag held as a plain string.
        /// </summary>
        public string IsOfficial { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        /// <summary>
        /// There is no constructor, so both sequences are null until assigned.
        /// </summary>
        public IEnumerable<string> ResourceIds { get; set; }
        public IEnumerable<string> ResourceNames { get; set; }
    }
}
