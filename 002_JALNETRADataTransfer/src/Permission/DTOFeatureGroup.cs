/*
 * Lookup row of Id, Name and Description, with no behavior.
 */
namespace JALNETRA.DataTransfer.Permission
{
    public class DTOFeatureGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
