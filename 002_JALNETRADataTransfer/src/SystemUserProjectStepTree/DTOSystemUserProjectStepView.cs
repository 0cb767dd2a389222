/*
 * Records one project step node, its parent and whether the node is expanded.
 */
namespace JALNETRA.DataTransfer.SystemUserProjectStepTree
{
    public class DTOSystemUserProjectStepView
    {
        public int ProjectStepId { get; set; }
        public int? ParentId { get; set; }
        public bool Expanded { get; set; }
    }
}
