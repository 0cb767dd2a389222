/*
 * Declares ProjectStepWork queries: a typed view for one resource on a selected date, and untyped
 * drill-down rows.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IProjectStepWorkRepository : IRepository<ProjectStepWork>
    {
        IEnumerable<VwProjectStepWorkView> GetProjectStepWorkView(string resourceId, DateTime selectedDate);
        IEnumerable<dynamic> GetProjectStepWorkViewDrillDown();
    }
}
