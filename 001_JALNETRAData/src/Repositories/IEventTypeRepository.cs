using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for EventType, with no members beyond IRepository.
    /// </summary>
    public interface IEventTypeRepository : IRepository<EventType>
    {
    }
}
