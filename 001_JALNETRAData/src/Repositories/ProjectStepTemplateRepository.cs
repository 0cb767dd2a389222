/*
 * Returns a project template's step tree by executing project.prProjectStepTemplateTreeView with
 * the template id and mapping the rows to ProjectStepTemplateTreeView.
 */
using System.Linq;
using System.Data.SqlClient;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public class ProjectStepTemplateRepository : RepositoryBase<ProjectStepTemplate>, IProjectStepTemplateRepository
    {
        public ProjectStepTemplateRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }

        public IEnumerable<ProjectStepTemplateTreeView> GetProjectStepTemplateTreeView(int projectTemplateId)
        {
            // The id goes in as a SqlParameter rather than as command text, and ToList executes
            // the procedure before returning; result columns map by name.
            var paramProjectTemplateId = new SqlParameter("projectTemplateId", projectTemplateId);

            return DataContext.Database
                .SqlQuery<ProjectStepTemplateTreeView>("project.prProjectStepTemplateTreeView @projectTemplateId", paramProjectTemplateId).ToList();
        }
    }
}
