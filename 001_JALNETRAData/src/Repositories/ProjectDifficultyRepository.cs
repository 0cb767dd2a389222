/*
 * Repository for ProjectDifficulty records that keeps only the base operations and passes the
 * factory on.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    
    public class ProjectDifficultyRepository : RepositoryBase<ProjectDifficulty>, IProjectDifficultyRepository
    {
        public ProjectDifficultyRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
    
}
