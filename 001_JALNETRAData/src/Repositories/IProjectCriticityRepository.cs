using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ProjectCriticity, with no members beyond IRepository.
    /// </summary>
    public interface IProjectCriticityRepository : IRepository<ProjectCriticity>
    {
    }
}
