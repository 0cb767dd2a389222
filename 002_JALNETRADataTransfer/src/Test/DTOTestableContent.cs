/*
 * Holds one node of testable content within a project and a release, with a parent id, a step
 * status and a name.
 */
namespace JALNETRA.DataTransfer.Test
{
    public class DTOTestableContent
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public int ProjectId { get; set; }
        public int  ReleaseId { get; set; }
        public int ProjectStepStatusId { get; set; }
        public string Name { get; set; }
    }
}
