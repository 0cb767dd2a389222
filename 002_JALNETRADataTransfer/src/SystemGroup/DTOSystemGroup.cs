/*
 * Holds one system group within an area, a system and an instance, with an optional parent for
 * nesting, a purpose text, an active flag and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.SystemGroup
{
    public class DTOSystemGroup
    {
        public int Id { get; set; }
        public int AreaId { get; set; }
        public int JalnetraSystemId { get; set; }
        public int InstanceId { get; set; }
        /// <summary>
        /// A null ParentId means the group has no parent id.
        /// </summary>
        public int? ParentId { get; set; }
        public string Name { get; set; } 
        public string Purpose { get; set; } 
        public string Active { get; set; } 
        public string CreatedBy { get; set; } 
        public DateTime CreatedAt { get; set; } 
        public string DisabledBy { get; set; } 
        public DateTime? DisabledAt { get; set; }
    }
}
