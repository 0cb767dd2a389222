using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for SystemUserScreenFilter, with no members beyond IRepository.
    /// </summary>
    public interface ISystemUserScreenFilterRepository : IRepository<SystemUserScreenFilter>
    {
    }
}
