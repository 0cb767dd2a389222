using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Plain repository for ResourceType, using only the inherited base operations.
    /// </summary>
    public class ResourceTypeRepository : RepositoryBase<ResourceType>, IResourceTypeRepository
    {
        public ResourceTypeRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
