using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for JalnetraSystem, with no members beyond IRepository.
    /// </summary>
    public interface IJalnetraSystemRepository : IRepository<JalnetraSystem>
    {
    }
}
