using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for EventStepPredecessor, with no members beyond IRepository.
    /// </summary>
    public interface IEventStepPredecessorRepository : IRepository<EventStepPredecessor>
    {
    }
}
