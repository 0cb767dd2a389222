using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for the key/value cache rows; the class behind it uses Dapper, not
    /// Entity Framework.
    /// </summary>
    public interface ISystemCacheRepository : IRepository<SystemCache>
    {
    }
}
