using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for SystemUserPivotFilter, with no members beyond IRepository.
    /// </summary>
    public interface ISystemUserPivotFilterRepository : IRepository<SystemUserPivotFilter>
    {
    }
}
