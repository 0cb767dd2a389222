using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for PrioritizationScore, with no members beyond IRepository.
    /// </summary>
    public interface IPrioritizationScoreRepository : IRepository<PrioritizationScore>
    {
    }
}
