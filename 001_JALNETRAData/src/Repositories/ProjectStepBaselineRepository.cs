/*
 * Fetches a project's step tree for two baselines, A and B, by calling a stored procedure and
 * mapping its rows to ProjectStepBaselineTreeView.
 */
using System.Linq;
using System.Data.SqlClient;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public class ProjectStepBaselineRepository : RepositoryBase<ProjectStepBaseline>, IProjectStepBaselineRepository
    {
        public ProjectStepBaselineRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }

        public IEnumerable<ProjectStepBaselineTreeView> GetProjectStepBaselineTreeView(int projectId, int baselineIdA, int baselineIdB)
        {
            // The values bind by the @ names in the command text, and the procedure receives them
            // positionally in the order written there.
            var paramProjectId = new SqlParameter("projectId", projectId);
            var paramBaselineIdA = new SqlParameter("baselineIdA", baselineIdA);
            var paramBaselineIdB = new SqlParameter("baselineIdB", baselineIdB);

            // ToList runs the call at once; result columns map to ProjectStepBaselineTreeView
            // properties by name.
            return DataContext.Database
                .SqlQuery<ProjectStepBaselineTreeView>("project.prProjectStepBaselineTreeView @projectId, @baselineIdA, @baselineIdB", paramProjectId, paramBaselineIdA, paramBaselineIdB).ToList();
        }
    }
}
