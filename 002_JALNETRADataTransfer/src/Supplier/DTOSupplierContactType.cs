/*
 * Names one kind of supplier contact channel and gives its description.
 */
namespace JALNETRA.DataTransfer.Supplier
{
    public class DTOSupplierContactType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
