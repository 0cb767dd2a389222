using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for FeatureGroup, with no members beyond IRepository.
    /// </summary>
    public interface IFeatureGroupRepository : IRepository<FeatureGroup>
    {
    }
}
