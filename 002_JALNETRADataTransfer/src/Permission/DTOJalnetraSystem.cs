/*
 * Lists a system by Id and Name; DisplayOrder is nullable, so an unset order stays null.
 */
namespace JALNETRA.DataTransfer.Permission
{
    public class DTOJalnetraSystem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Active { get; set; }
        public int? DisplayOrder { get; set; }
    }
}
