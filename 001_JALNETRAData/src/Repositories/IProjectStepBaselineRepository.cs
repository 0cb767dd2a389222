/*
 * Declares a ProjectStepBaseline query returning a tree view for one project and two baseline ids,
 * baselineIdA and baselineIdB.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IProjectStepBaselineRepository : IRepository<ProjectStepBaseline>
    {
        IEnumerable<ProjectStepBaselineTreeView> GetProjectStepBaselineTreeView(int projectId, int baselineIdA, int baselineIdB);
    }
}
