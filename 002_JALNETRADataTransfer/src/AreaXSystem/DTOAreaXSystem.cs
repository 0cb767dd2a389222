/*
 * Pairs an area with a system and carries the system's name, plus two flags: one held as text and
 * one as bool.
 */
namespace JALNETRA.DataTransfer.AreaXSystem
{
    public class DTOAreaXSystem
    {
        public int AreaId { get; set; }

        public int SystemId { get; set; }

        public string AreaOwnsSystem { get; set; }

        public string SystemName { get; set; }

        public bool IsSystemForArea { get; set; }
    }
}
