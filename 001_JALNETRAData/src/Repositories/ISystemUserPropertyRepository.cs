using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for SystemUserProperty, with no members beyond IRepository.
    /// </summary>
    public interface ISystemUserPropertyRepository : IRepository<SystemUserProperty>
    {
    }
}
