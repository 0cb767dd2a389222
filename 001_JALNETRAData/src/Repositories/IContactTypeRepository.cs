using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ContactType, with no members beyond IRepository.
    /// </summary>
    public interface IContactTypeRepository : IRepository<ContactType>
    {
    }
}
