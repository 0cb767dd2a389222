/*
 * Gives SystemUserProjectStepTree entities a repository on RepositoryBase, built from the supplied
 * IDatabaseFactory, with no members of its own.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class SystemUserProjectStepTreeRepository : RepositoryBase<SystemUserProjectStepTree>, ISystemUserProjectStepTreeRepository
    {
        public SystemUserProjectStepTreeRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
