using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ProjectDifficulty, with no members beyond IRepository.
    /// </summary>
    public interface IProjectDifficultyRepository : IRepository<ProjectDifficulty>
    {
    }
}
