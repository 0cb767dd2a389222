using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for StaticData, with no members beyond IRepository.
    /// </summary>
    public interface IStaticDataRepository : IRepository<StaticData>
    {
    }
}
