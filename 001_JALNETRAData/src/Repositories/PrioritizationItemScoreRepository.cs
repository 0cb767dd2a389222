/*
 * Gives PrioritizationItemScore entities a repository on RepositoryBase, created from the supplied
 * IDatabaseFactory and adding no members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class PrioritizationItemScoreRepository : RepositoryBase<PrioritizationItemScore>, IPrioritizationItemScoreRepository
    {
        public PrioritizationItemScoreRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
