using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for PrioritizationItemScore, with no members beyond IRepository.
    /// </summary>
    public interface IPrioritizationItemScoreRepository : IRepository<PrioritizationItemScore>
    {
    }
}
