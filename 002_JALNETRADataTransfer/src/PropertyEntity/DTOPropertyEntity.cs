/*
 * Holds one key/value pair as strings, identified by a numeric Id.
 */
namespace JALNETRA.DataTransfer.PropertyEntity
{
    public class DTOPropertyEntity
    {
        public int Id { get; set; }
        public string PropKey { get; set; }
        public string PropValue { get; set; }
    }
}
