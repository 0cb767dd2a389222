/*
 * Adds two release-scoped reads to the generic Test repository: a stored procedure result and a
 * filtered view.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
    public class TestRepository : RepositoryBase<Test>, ITestRepository
    {
        public TestRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }

        public IEnumerable<TestableContent> GetTesteableContent(int releaseId)
        {
            SqlParameter releaseIdParam = new SqlParameter("releaseId", releaseId);
            // ToList runs the procedure immediately, so the rows are in memory before the method
            // returns.
            return DataContext.Database.SqlQuery<TestableContent>("project.prTesteableContent @releaseId", releaseIdParam).ToList();
        }

        public IEnumerable<VwTestReleaseView> GetTestRelease(int releaseId) { 
            // Unlike the procedure call, this returns a deferred query on the view that runs when
            // enumerated.
            return DataContext.VwTestReleaseView.Where(x => x.ReleaseId == releaseId);
        }
    }
}
