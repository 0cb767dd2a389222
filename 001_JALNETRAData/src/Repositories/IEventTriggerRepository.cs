using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for EventTrigger, with no members beyond IRepository.
    /// </summary>
    public interface IEventTriggerRepository : IRepository<EventTrigger>
    {
    }
}
