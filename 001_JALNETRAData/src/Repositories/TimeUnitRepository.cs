/*
 * Exposes TimeUnit storage through the generic repository base, handing it the database factory
 * and adding no members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class TimeUnitRepository : RepositoryBase<TimeUnit>, ITimeUnitRepository
    {
        public TimeUnitRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
