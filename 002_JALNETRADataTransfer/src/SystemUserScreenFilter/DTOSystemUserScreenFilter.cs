/*
 * Names one filter that belongs to a user for a screen, tied to that screen by JalnetraScreenId,
 * with a description.
 */
namespace JALNETRA.DataTransfer.SystemUserScreenFilter
{
    public class DTOSystemUserScreenFilter
    {
        public int Id { get; set; }
        public int JalnetraScreenId { get; set; }
        public string SystemUserId { get; set; }
        public string TaxId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
