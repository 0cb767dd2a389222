/*
 * Names one pivot filter that belongs to a user, tied to a pivot by JalnetraPivotId, with a name
 * and description.
 */
namespace JALNETRA.DataTransfer.SystemUserPivotFilter
{
    public class DTOSystemUserPivotFilter
    {
        public int Id { get; set; }
        public int JalnetraPivotId { get; set; }
        public string SystemUserId { get; set; }
        public string TaxId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
