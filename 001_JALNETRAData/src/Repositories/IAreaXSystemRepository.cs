using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for AreaXSystem, with no members beyond IRepository.
    /// </summary>
    public interface IAreaXSystemRepository : IRepository<AreaXSystem>
    {
    }
}
