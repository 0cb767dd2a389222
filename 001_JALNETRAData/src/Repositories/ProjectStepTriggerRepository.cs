/*
 * Gives ProjectStepTrigger entities a repository on RepositoryBase, built from the supplied
 * IDatabaseFactory, with only inherited members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ProjectStepTriggerRepository : RepositoryBase<ProjectStepTrigger>, IProjectStepTriggerRepository
    {
        public ProjectStepTriggerRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
