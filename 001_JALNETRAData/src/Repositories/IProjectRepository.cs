/*
 * Declares Project queries: tree views per instance, closed projects and closed support within a
 * date range, and untyped drill-down rows for opened, closed and support views.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IProjectRepository : IRepository<Project>
    {
        IEnumerable<ProjectTreeView> GetProjectTreeView(int instanceId);
        IEnumerable<ProjectTreeView> GetClosedProjectTreeView(int instanceId, DateTime fromDate, DateTime untilDate);
        /// <summary>
        /// Returns dynamic rows, so members are bound by name at runtime.
        /// </summary>
        IEnumerable<dynamic> GetProjectOpenedViewDrillDown();
        IEnumerable<dynamic> GetProjectClosedViewDrillDown();
        IEnumerable<dynamic> GetSupportClosedViewDrillDown();
        IEnumerable<ProjectClosedSupportView> GetClosedProjectSupportTreeView(int instanceId, DateTime fromDate, DateTime untilDate);
    }
}
