/*
 * Exposes PrioritizationItemResource storage through the generic repository base; the constructor
 * only forwards the database factory, and no members are added.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class PrioritizationItemResourceRepository : RepositoryBase<PrioritizationItemResource>, IPrioritizationItemResourceRepository
    {
        public PrioritizationItemResourceRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
