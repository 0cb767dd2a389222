using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ProjectStatus, with no members beyond IRepository.
    /// </summary>
    public interface IProjectStatusRepository : IRepository<ProjectStatus>
    {
    }
}
