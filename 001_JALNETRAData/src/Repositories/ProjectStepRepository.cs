/*
 * Project step repository that adds reads to the base operations. Gantt and tree views come from
 * stored procedures keyed by project id, a node name comes from a scalar SQL function, and two
 * drill-down views go through the inherited GetDynamicViewResult.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace JALNETRA.Data.Repositories
{
    public class ProjectStepRepository : RepositoryBase<ProjectStep>, IProjectStepRepository
    {
        public ProjectStepRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }


        public IEnumerable<ProjectStepGanttView> GetProjectStepGanttView(int projectId)
        {
            var param1 = new SqlParameter("projectId", projectId);

            // The rows are loaded into a list here, so the query has already run when the method
            // returns.
            var result = DataContext.Database.SqlQuery<ProjectStepGanttView>(
                 "project.prProjectStepGanttView @projectId",
                 param1
                ).ToList();
            return result;
        }

        public string GetProjectStepNodeName(int projectStepId, bool firstLevel)
        {
            var param1 = new SqlParameter("id", projectStepId);
            var param2 = new SqlParameter("flShow1stLevel", firstLevel);

            // The function is called through a select, so its single value comes back as a one-row
            // string result; firstLevel is sent as a bit parameter.
            var result = DataContext.Database.SqlQuery<string>(
                 "select [project].[fnProjectStepNodeName](@id,  @flShow1stLevel) as projectStepNodeName",
                 param1, param2
                ).ToList();
            // First throws if the query returns no row.
            return result.First();
        }


        public IEnumerable<ProjectStepTreeView> GetProjectStepTreeView(int projectId)
        {
            var param1 = new SqlParameter("projectId", projectId);

            var result = DataContext.Database.SqlQuery<ProjectStepTreeView>(
                 "project.prProjectStepTreeView @projectId",
                 param1
                ).ToList();
            return result;
        }
        /// <summary>
        /// The drill-downs differ only in the view name passed to the base helper.
        /// </summary>
        public IEnumerable<object> GetProjectStepOpenedViewDrillDown()
        {
            return GetDynamicViewResult("project.vwProjectStepViewDrillDown");
        }
        public IEnumerable<object> GetProjectStepClosedViewDrillDown()
        {
            return GetDynamicViewResult("project.vwProjectStepClosedViewDrillDown");
        }
    }
}
