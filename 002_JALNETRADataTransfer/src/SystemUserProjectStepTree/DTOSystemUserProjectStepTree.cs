/*
 * Groups one user's view of a project's step tree: the user, the tax id, the project and the list
 * of step entries.
 */
using System.Collections.Generic;

namespace JALNETRA.DataTransfer.SystemUserProjectStepTree
{
    public class DTOSystemUserProjectStepTree
    {        
        public string SystemUserId { get; set; }
        public string TaxId { get; set; }
        public int ProjectId { get; set; }
        public List<DTOSystemUserProjectStepView> ProjectStepViews { get; set; }
    }
}
