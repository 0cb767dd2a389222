/*
 * Adds three raw SQL calls to the generic Project repository: one runs a stored procedure that
 * updates project attributes, and two select scalar database functions for resource checks. Each
 * call turns absent inputs into DBNull.Value parameters and runs at once, unlike a deferred LINQ
 * query.
 */
using System;
using System.Linq;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Data.SqlClient;
using Dapper;

namespace JALNETRA.Data.Repositories
{
    public class ProjectCommonRepository : JALNETRA.Data.Infrastructure.RepositoryBase<Project>, IProjectCommonRepository
    {
        public ProjectCommonRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }

        /// <summary>
        /// Any mix of the three ids may be given; each missing one reaches the procedure as SQL
        /// NULL, so a call with no arguments sends three NULLs.
        /// </summary>
        public void UpdateProjectAttributes(int? projectId = null, int? projectStepId = null, int? projectStepWorkId = null) {
            // DBNull.Value is used because a SqlParameter whose Value is null counts as not
            // supplied rather than as NULL.
            var _projectId = (projectId != null) ? new SqlParameter( "projectId", projectId) : new SqlParameter("projectId", DBNull.Value);
            var _projectStepId = (projectStepId != null) ? new SqlParameter("projectStepId", projectStepId) : new SqlParameter("projectStepId", DBNull.Value);
            var _projectStepWorkId = (projectStepWorkId != null) ? new SqlParameter("projectStepWorkId", projectStepWorkId) : new SqlParameter("projectStepWorkId", DBNull.Value);
            // The arguments bind by position in the EXEC text, so their order must match the
            // procedure's parameter order; the returned row count is discarded.
            DataContext.Database.ExecuteSqlCommand("project.prUpdateProjectAttributes @projectId , @projectStepId,  @projectStepWorkId", _projectId, _projectStepId, _projectStepWorkId);
        }

        public bool IsUniqueResourceInProjectStep(int projectStepId, int resourceTypeId, string resourceId, string supplierTaxId) {
            SqlParameter idParam = new SqlParameter("id", projectStepId);
            SqlParameter resourceTypeIdParam = new SqlParameter("resourceTypeId", resourceTypeId);
            // Null and empty strings both become NULL, so the database function cannot tell ""
            // apart from a missing value.
            SqlParameter resourceIdParam = (!string.IsNullOrEmpty(resourceId)) ? new SqlParameter("resourceId", resourceId) : new SqlParameter("resourceId", DBNull.Value);
            SqlParameter supplierTaxIdParam = (!string.IsNullOrEmpty(supplierTaxId)) ? new SqlParameter("supplierTaxId", supplierTaxId) : new SqlParameter("supplierTaxId", DBNull.Value);

            // The function is selected without FROM, so one row comes back and First() reads it;
            // the table name goes in as a fixed first argument.
            int IsUniqueResource = DataContext.Database.SqlQuery<int>(@"select 
                            [core].[fnIsUniqueResource]('project.projectStepResource', @id, @resourceTypeId, @resourceId, @supplierTaxId) 
                            as isUniqueResource", idParam, resourceTypeIdParam, resourceIdParam, supplierTaxIdParam).ToList().First();
            // Only a result of 0 counts as unique: 0 returns true, while 1 or any other number
            // returns false.
            return IsUniqueResource == 0;
        }

        public bool IsResource(int resourceTypeId, string resourceId, string supplierTaxId)
        {
            SqlParameter resourceTypeIdParam = new SqlParameter("resourceTypeId", resourceTypeId);
            SqlParameter resourceIdParam = (!string.IsNullOrEmpty(resourceId)) ? new SqlParameter("resourceId", resourceId) : new SqlParameter("resourceId", DBNull.Value);
            SqlParameter supplierTaxIdParam = (!string.IsNullOrEmpty(supplierTaxId)) ? new SqlParameter("supplierTaxId", supplierTaxId) : new SqlParameter("supplierTaxId", DBNull.Value);

            bool IsResource = DataContext.Database.SqlQuery<bool>(@"select [core].[fnIsResource](@resourceTypeId, @resourceId, @supplierTaxId) as isResource", resourceTypeIdParam, resourceIdParam, supplierTaxIdParam).ToList().First();
            return IsResource;
        }

    }
}
