using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for TimeUnit, with no members beyond IRepository.
    /// </summary>
    public interface ITimeUnitRepository : IRepository<TimeUnit>
    {
    }
}
