/*
 * Declares ProjectStep queries: tree and Gantt views for one project, a node name lookup by step
 * id and a firstLevel flag, and dynamic drill-down rows for opened and closed steps.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IProjectStepRepository : IRepository<ProjectStep>
    {
        IEnumerable<ProjectStepTreeView> GetProjectStepTreeView(int projectId);
        IEnumerable<ProjectStepGanttView> GetProjectStepGanttView(int projectId);
        string GetProjectStepNodeName(int projectStepId, bool firstLevel);
        IEnumerable<dynamic> GetProjectStepOpenedViewDrillDown();
        IEnumerable<dynamic> GetProjectStepClosedViewDrillDown();
    }
}
