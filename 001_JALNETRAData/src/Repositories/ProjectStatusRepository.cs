/*
 * Repository for ProjectStatus records that keeps only the base operations built on the database
 * factory.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ProjectStatusRepository : RepositoryBase<ProjectStatus>, IProjectStatusRepository
    {
        public ProjectStatusRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
}
