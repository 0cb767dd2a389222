using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for PrioritizationItemResource, with no members beyond IRepository.
    /// </summary>
    public interface IPrioritizationItemResourceRepository : IRepository<PrioritizationItemResource>
    {
    }
}
