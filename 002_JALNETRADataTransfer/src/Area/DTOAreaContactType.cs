/*
 * Holds one contact type as an id, a name and a description.
 */
namespace JALNETRA.DataTransfer.Area
{
    public class DTOAreaContactType
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
