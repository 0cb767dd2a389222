/*
 * Exposes PrioritizationItemProject storage through the fully qualified generic repository base;
 * the constructor only forwards the database factory, and no other members are declared.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class PrioritizationItemProjectRepository : JALNETRA.Data.Infrastructure.RepositoryBase<PrioritizationItemProject>, JALNETRA.Data.Repositories.IPrioritizationItemProjectRepository
    {
        public PrioritizationItemProjectRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
