/*
 * Pairs an int node id with its name; it is a separate class from the same-named one in
 * ProjectStep.
 */
namespace JALNETRA.DataTransfer.ProjectStepNodeResource
{
    public class DTOProjectStepNode
    {
        #region Property

        public int Id { get; set; }

        public string ProjectStepNodeName { get; set; }

        #endregion
    }
}
