/*
 * Wraps a list of domain ProjectStepDeleteStatus enum values; the list is null until it is
 * assigned.
 */
using JALNETRA.Domain.Enums;
using System.Collections.Generic;

namespace JALNETRA.DataTransfer.ProjectStep
{
    public class DTOProjectStepDeleteStatus
    {
        #region Property

        public List<ProjectStepDeleteStatus> DeleteStatus { get; set; }

        #endregion
    }
}
