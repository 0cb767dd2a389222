/*
 * Gives ProjectTemplateVitalStep entities a repository on RepositoryBase, built from the supplied
 * IDatabaseFactory, with no added members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ProjectTemplateVitalStepRepository : RepositoryBase<ProjectTemplateVitalStep>, IProjectTemplateVitalStepRepository
    {
        public ProjectTemplateVitalStepRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
