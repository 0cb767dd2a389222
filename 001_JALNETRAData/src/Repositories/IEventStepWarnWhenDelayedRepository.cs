using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for EventStepWarnWhenDelayed, with no members beyond IRepository.
    /// </summary>
    public interface IEventStepWarnWhenDelayedRepository : IRepository<EventStepWarnWhenDelayed>
    {
    }
}
