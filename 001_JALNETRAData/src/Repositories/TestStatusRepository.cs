/*
 * Exposes TestStatus storage through the fully qualified generic repository base, forwarding the
 * database factory and adding no members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class TestStatusRepository : JALNETRA.Data.Infrastructure.RepositoryBase<TestStatus>, ITestStatusRepository
    {
        public TestStatusRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
