/*
 * Lookup row of Id, Name and Description, with no behavior.
 */
namespace JALNETRA.DataTransfer.Permission
{
    public class DTOFeatureType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
