using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for Release, with no members beyond IRepository.
    /// </summary>
    public interface IReleaseRepository : IRepository<Release>
    {
    }
}
