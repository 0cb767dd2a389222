using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for PrioritizationItemProject, with no members beyond IRepository.
    /// </summary>
    public interface IPrioritizationItemProjectRepository : IRepository<PrioritizationItemProject>
    {
    }
}
