/*
 * Project repository that adds tree-view and drill-down reads to the base operations. The tree
 * views come from stored procedures with parameters bound through SqlParameter, and their rows
 * load into typed lists. The three drill-down reads pass a view name to the inherited
 * GetDynamicViewResult and return untyped objects.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System;

namespace JALNETRA.Data.Repositories
{
    
    public class ProjectRepository : RepositoryBase<Project>, IProjectRepository
    {
        public ProjectRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

        public IEnumerable<ProjectTreeView> GetClosedProjectTreeView(int instanceId, DateTime fromDate, DateTime untilDate)
        {
            var paramInstanceId = new SqlParameter("instanceId", instanceId);
            // Dates are sent as eight-digit year-month-day text, so any time of day is dropped and
            // the procedure receives strings rather than date values.
            var fromDateParam = new SqlParameter("fromDate", fromDate.ToString("yyyyMMdd"));
            var untilDateParam = new SqlParameter("untilDate", untilDate.ToString("yyyyMMdd"));

            return DataContext.Database.SqlQuery<ProjectTreeView>(
                "exec project.prProjectClosedTreeView @instanceId, @fromDate, @untilDate",
                paramInstanceId, fromDateParam, untilDateParam
            ).ToList();
        }
        /// <summary>
        /// Tree view for one instance from a procedure that takes only the instance id, loaded at
        /// once with ToList.
        /// </summary>
        public IEnumerable<ProjectTreeView> GetProjectTreeView(int instanceId)
        {
            var paramInstanceId = new SqlParameter("instanceId", instanceId);

            return DataContext.Database.SqlQuery<ProjectTreeView>(
                "project.prProjectTreeView @instanceId",
                 paramInstanceId
                ).ToList();
        }

        /// <summary>
        /// The drill-down reads differ only in the view name they hand to the base helper.
        /// </summary>
        public IEnumerable<object> GetProjectOpenedViewDrillDown()
        {
            return GetDynamicViewResult("project.vwProjectViewDrillDown");
        }
        public IEnumerable<object> GetProjectClosedViewDrillDown()
        {
            return GetDynamicViewResult("project.vwProjectClosedViewDrillDown");
        }
        public IEnumerable<object> GetSupportClosedViewDrillDown()
        {
            return GetDynamicViewResult("project.vwSupportClosedViewDrillDown");
        }

        public IEnumerable<ProjectClosedSupportView> GetClosedProjectSupportTreeView(int instanceId, DateTime fromDate, DateTime untilDate)
        {
            var paramInstanceId = new SqlParameter("instanceId", instanceId);
            // Same date handling as the closed tree view: the time is cut off and the range is
            // sent as yyyyMMdd text.
            var fromDateParam = new SqlParameter("fromDate", fromDate.ToString("yyyyMMdd"));
            var untilDateParam = new SqlParameter("untilDate", untilDate.ToString("yyyyMMdd"));

            return DataContext.Database.SqlQuery<ProjectClosedSupportView>(
                "exec project.prProjectClosedSupportView  @instanceId, @fromDate, @untilDate",
                paramInstanceId, fromDateParam, untilDateParam
            ).ToList();
        }
    }
}
