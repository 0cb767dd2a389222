using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for Location, with no members beyond IRepository.
    /// </summary>
    public interface ILocationRepository : IRepository<Location>
    {
    }
}
