/*
 * Gives ProjectTemplate entities a repository on RepositoryBase from the supplied
 * IDatabaseFactory, adding no members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ProjectTemplateRepository : RepositoryBase<ProjectTemplate>, IProjectTemplateRepository
    {
        public ProjectTemplateRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
