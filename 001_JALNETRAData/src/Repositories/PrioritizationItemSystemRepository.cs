/*
 * Exposes PrioritizationItemSystem storage through the fully qualified generic repository base;
 * the constructor only forwards the database factory, and nothing else is declared.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class PrioritizationItemSystemRepository : JALNETRA.Data.Infrastructure.RepositoryBase<PrioritizationItemSystem>, JALNETRA.Data.Repositories.IPrioritizationItemSystemRepository
    {
        public PrioritizationItemSystemRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
