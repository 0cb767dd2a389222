/*
 * Holds one flattened row of an instance hierarchy: the identity and parent link, the Level and
 * Thread values, a hierarchical name, a group-header flag, and status and audit fields. It has no
 * behaviour, and no property is given a default.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class InstanceTreeView
    {
        public string HierachizedName { get; set; }
        public Nullable<int> Id { get; set; }
        /// <summary>
        /// ParentId is nullable, so a row can have no parent. Id, Level and Thread are also
        /// nullable and read null when unset.
        /// </summary>
        public Nullable<int> ParentId { get; set; }
        public string Name { get; set; }
        public Nullable<int> Level { get; set; }
        public Nullable<long> Thread { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string DisabledBy { get; set; }
        /// <summary>
        /// IsGroupHeader is a non-nullable bool, so it reads false unless it is set.
        /// </summary>
        public bool IsGroupHeader { get; set; }
        public string OwnerId { get; set; }
    }
}
