/*
 * Describes one resource for export, with every field, keys included, held as a string.
 */
namespace JALNETRA.DataTransfer.ProjectStep
{
    public class DTOProjectStepExport2MSProjectResource
    {
        public string UID { get; set; }

        public string ID { get; set; }

        public string Name { get; set; }
    }
}
