/*
 * Carries one system group row with its area, system and instance ids and names, its parent,
 * Level, HierachizedName, GroupFeature, Purpose and audit columns. It has no constructor, so
 * strings start as null and IsGroupHeader starts as false.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class SystemGroupTreeView
    {
        public string HierachizedName { get; set; }
        /// <summary>
        /// Every id here, and Level too, is nullable, so a row may lack any of them, including its
        /// own Id.
        /// </summary>
        public Nullable<int> Id { get; set; }
        public Nullable<int> AreaId { get; set; }
        public Nullable<int> JalnetraSystemId { get; set; }
        public Nullable<int> InstanceId { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string Name { get; set; }
        public Nullable<int> Level { get; set; }
        public string GroupFeature { get; set; }
        public string Active { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string DisabledBy { get; set; }
        public bool IsGroupHeader { get; set; }
        /// <summary>
        /// AreaName, JalnetraSystemName and InstanceName are stored next to their ids as plain
        /// strings. Nothing in this class keeps a name in step with its id.
        /// </summary>
        public string AreaName { get; set; }
        public string JalnetraSystemName { get; set; }
        public string InstanceName { get; set; }
        public string Purpose { get; set; }
    }
}
