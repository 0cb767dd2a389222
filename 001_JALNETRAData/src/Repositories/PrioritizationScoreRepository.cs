/*
 * Gives PrioritizationScore entities a RepositoryBase repository built from the supplied
 * IDatabaseFactory, with no members of its own.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class PrioritizationScoreRepository : RepositoryBase<PrioritizationScore>, IPrioritizationScoreRepository
    {
        public PrioritizationScoreRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
