/*
 * Lists one system group as seen from a profile, with IsGroupForSystemProfile telling whether the
 * group is linked to that profile, plus area, system and instance names.
 */
namespace JALNETRA.DataTransfer.SystemProfile
{
    public class DTOSystemProfileGroup
    {
        public int Id { get; set; }
        public int? ParentId { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        public bool IsGroupForSystemProfile { get; set; }
        public string InstanceName { get; set; }
        public string AreaName { get; set; }
        public string JalnetraSystemName { get; set; }
    }
}
