/*
 * Presents one system group as a row of a tree listing. The row has a hierarchized name, a Level,
 * a feature text and a group header flag, with area, system and instance names beside their ids.
 */
using System;

namespace JALNETRA.DataTransfer.SystemGroup
{
    public class DTOSystemGroupTreeView
    {
        public string HierachizedName { get; set; }
        /// <summary>
        /// Unlike in DTOSystemGroup, every id here is nullable, so a row may carry no group, area,
        /// system or instance id.
        /// </summary>
        public int? Id { get; set; }
        public int? AreaId { get; set; }
        public int? JalnetraSystemId { get; set; }
        public int? InstanceId { get; set; }
        public int? ParentId { get; set; }
        public string Name { get; set; }
        public int? Level { get; set; }
        public string GroupFeature { get; set; }

        public string Active { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public string DisabledBy { get; set; }
        public bool IsGroupHeader { get; set; }

        public string AreaName { get; set; }
        public string JalnetraSystemName { get; set; }
        public string InstanceName { get; set; }
        public string Purpose { get; set; }
    }
}
