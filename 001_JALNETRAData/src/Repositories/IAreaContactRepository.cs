using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for AreaContact, with no members beyond IRepository.
    /// </summary>
    public interface IAreaContactRepository : IRepository<AreaContact>
    {
    }
}
