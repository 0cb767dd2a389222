/*
 * Exposes PrioritizationItemCrossArea storage through the generic repository base; the constructor
 * only forwards the database factory, and no members are added.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class PrioritizationItemCrossAreaRepository : RepositoryBase<PrioritizationItemCrossArea>, IPrioritizationItemCrossAreaRepository
    {
        public PrioritizationItemCrossAreaRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
