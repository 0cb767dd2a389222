using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for SystemType, with no members beyond IRepository.
    /// </summary>
    public interface ISystemTypeRepository : IRepository<SystemType>
    {
    }
}
