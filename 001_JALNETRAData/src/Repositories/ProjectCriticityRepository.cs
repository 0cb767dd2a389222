/*
 * Repository for ProjectCriticity records; it forwards the database factory to the base and adds
 * no queries.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ProjectCriticityRepository : RepositoryBase<ProjectCriticity>, IProjectCriticityRepository
    {
        public ProjectCriticityRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
}
