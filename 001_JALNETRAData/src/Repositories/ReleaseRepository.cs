using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Plain repository for Release with base operations only.
    /// </summary>
    public class ReleaseRepository : RepositoryBase<Release>, IReleaseRepository
    {
        public ReleaseRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
