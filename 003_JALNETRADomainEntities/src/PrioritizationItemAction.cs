/*
 * Holds one action on a prioritization item: a description, an optional target date, an official
 * flag, audit fields and the resources assigned to it. A new action starts official, stamped with
 * its creation time, and with an empty resource list.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class PrioritizationItemAction
    {
        public int Id { get; set; }
        public int PrioritizationItemId { get; set; }
        public string Description { get; set; }
        public Nullable<System.DateTime> Target { get; set; }
        public string IsOfficial { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// This type names its creation timestamp CreationAt rather than CreatedAt, so any code
        /// that maps it must use that name.
        /// </summary>
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        /// <summary>
        /// The resource list is created empty in the constructor.
        /// </summary>
        public virtual ICollection<PrioritizationItemActionResource> PrioritizationItemActionResource { get; set; }
        public virtual PrioritizationItem PrioritizationItem { get; set; }
        public PrioritizationItemAction()
        {
            IsOfficial = "Y";
            CreationAt = System.DateTime.Now;
            PrioritizationItemActionResource = new List<PrioritizationItemActionResource>();
        }

    }


}
