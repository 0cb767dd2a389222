using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for SystemUser, with no members beyond IRepository.
    /// </summary>
    public interface ISystemUserRepository : IRepository<SystemUser>
    {
    }
}
