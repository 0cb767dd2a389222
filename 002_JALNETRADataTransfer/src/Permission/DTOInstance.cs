/*
 * Shares its name with DTOInstance in the Instance namespace, so code importing both must qualify
 * it.
 */
namespace JALNETRA.DataTransfer.Permission
{
    public class DTOInstance
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
