using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Plain repository for ProjectStepResource, using only the inherited base operations.
    /// </summary>
    public class ProjectStepResourceRepository : RepositoryBase<ProjectStepResource>, IProjectStepResourceRepository
    {
        public ProjectStepResourceRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
