using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for SystemProfile, with no members beyond IRepository.
    /// </summary>
    public interface ISystemProfileRepository : IRepository<SystemProfile>
    {
    }
}
