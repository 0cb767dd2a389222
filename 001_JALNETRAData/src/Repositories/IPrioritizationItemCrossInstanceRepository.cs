using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for PrioritizationItemCrossInstance, with no members beyond IRepository.
    /// </summary>
    public interface IPrioritizationItemCrossInstanceRepository : IRepository<PrioritizationItemCrossInstance>
    {
    }
}
