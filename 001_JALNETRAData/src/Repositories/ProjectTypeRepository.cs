/*
 * Repository for ProjectType records offering only the base operations, built from the shared
 * database factory.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ProjectTypeRepository : RepositoryBase<ProjectType>, IProjectTypeRepository
    {
        public ProjectTypeRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
}
