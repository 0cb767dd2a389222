using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for FeatureType, with no members beyond IRepository.
    /// </summary>
    public interface IFeatureTypeRepository : IRepository<FeatureType>
    {
    }
}
