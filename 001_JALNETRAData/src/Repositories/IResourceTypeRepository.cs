using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ResourceType, with no members beyond IRepository.
    /// </summary>
    public interface IResourceTypeRepository : IRepository<ResourceType>
    {
    }
}
