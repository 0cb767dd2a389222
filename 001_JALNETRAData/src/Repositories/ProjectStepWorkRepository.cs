/*
 * Reads work views for project steps in two ways. One calls the stored procedure
 * project.prProjectStepWorkView with a resource and a date. The other reads a drill-down view by
 * name through the inherited GetDynamicViewResult.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ProjectStepWorkRepository : RepositoryBase<ProjectStepWork>, IProjectStepWorkRepository
    {
        public ProjectStepWorkRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }

        public IEnumerable<VwProjectStepWorkView> GetProjectStepWorkView(string resourceId, DateTime selectedDate)
        {
            SqlParameter paramResourceId;
            // A null or empty resourceId is sent as SQL NULL through DBNull.Value rather than as
            // an empty string.
            if (!string.IsNullOrEmpty(resourceId))
            {
                paramResourceId = new SqlParameter("resourceId", resourceId);
            }
            else
            {
                paramResourceId = new SqlParameter("resourceId", System.DBNull.Value);
            }
            // The date travels as an eight-digit yyyyMMdd string, so any time of day is dropped
            // before the procedure sees it.
            var paramSelectedDate = new SqlParameter("selectedDate", selectedDate.ToString("yyyyMMdd"));

            return DataContext.Database
                .SqlQuery<VwProjectStepWorkView>("exec project.prProjectStepWorkView @resourceId,@selectedDate", paramResourceId, paramSelectedDate).ToList();
        }

        /// <summary>
        /// Returns untyped rows from the view project.vwProjectStepWorkViewDrillDown, read through
        /// the base helper.
        /// </summary>
        public IEnumerable<object> GetProjectStepWorkViewDrillDown()
        {
            return GetDynamicViewResult("project.vwProjectStepWorkViewDrillDown");
        }
    }
}
