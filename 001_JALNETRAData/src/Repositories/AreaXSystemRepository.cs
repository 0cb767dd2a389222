/*
 * Exposes AreaXSystem storage through the fully qualified generic repository base, passing on the
 * database factory and adding nothing else.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class AreaXSystemRepository : JALNETRA.Data.Infrastructure.RepositoryBase<AreaXSystem>, JALNETRA.Data.Repositories.IAreaXSystemRepository
    {
        public AreaXSystemRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
