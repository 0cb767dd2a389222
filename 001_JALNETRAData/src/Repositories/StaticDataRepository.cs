/*
 * Repository for StaticData records that keeps only the inherited operations and passes the
 * factory on.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class StaticDataRepository : RepositoryBase<StaticData>, IStaticDataRepository
    {
        public StaticDataRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

     }
}
