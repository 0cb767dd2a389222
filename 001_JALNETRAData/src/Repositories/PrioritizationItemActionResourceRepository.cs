/*
 * Gives PrioritizationItemActionResource link entities a repository on RepositoryBase from the
 * supplied IDatabaseFactory, with no added members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class PrioritizationItemActionResourceRepository : RepositoryBase<PrioritizationItemActionResource>, IPrioritizationItemActionResourceRepository
    {
        public PrioritizationItemActionResourceRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
