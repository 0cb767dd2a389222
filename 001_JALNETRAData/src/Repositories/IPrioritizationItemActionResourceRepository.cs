using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for PrioritizationItemActionResource, with no members beyond IRepository.
    /// </summary>
    public interface IPrioritizationItemActionResourceRepository : IRepository<PrioritizationItemActionResource>
    {
    }
}
