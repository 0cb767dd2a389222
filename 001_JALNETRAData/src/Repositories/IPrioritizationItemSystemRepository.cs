using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for PrioritizationItemSystem, with no members beyond IRepository.
    /// </summary>
    public interface IPrioritizationItemSystemRepository : IRepository<PrioritizationItemSystem>
    {
    }
}
