/*
 * Gives ProjectBaseline entities a repository on RepositoryBase from the given IDatabaseFactory,
 * relying only on inherited members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ProjectBaselineRepository : RepositoryBase<ProjectBaseline>, IProjectBaselineRepository
    {
        public ProjectBaselineRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
