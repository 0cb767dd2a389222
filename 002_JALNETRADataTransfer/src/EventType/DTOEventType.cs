/*
 * Minimal event type record: an id, a name and a description.
 */
namespace JALNETRA.DataTransfer.EventType
{
    public class DTOEventType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
