using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for Feature, with no members beyond IRepository.
    /// </summary>
    public interface IFeatureRepository : IRepository<Feature>
    {
    }
}
