/*
 * Pairs a user's resource id with their full name.
 */
namespace JALNETRA.DataTransfer.ProjectStepNodeResource
{
    public class DTOProjectStepNodeUser
    {
        #region Property

        public string ResourceId { get; set; }

        public string FullName { get; set; }

        #endregion
    }
}
