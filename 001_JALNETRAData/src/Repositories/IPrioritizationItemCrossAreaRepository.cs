using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for PrioritizationItemCrossArea, with no members beyond IRepository.
    /// </summary>
    public interface IPrioritizationItemCrossAreaRepository : IRepository<PrioritizationItemCrossArea>
    {
    }
}
