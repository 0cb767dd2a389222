using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for PropertyEntity, with no members beyond IRepository.
    /// </summary>
    public interface IPropertyEntityRepository : IRepository<PropertyEntity>
    {
    }
}
