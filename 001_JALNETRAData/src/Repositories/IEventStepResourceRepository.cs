using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for EventStepResource, with no members beyond IRepository.
    /// </summary>
    public interface IEventStepResourceRepository : IRepository<EventStepResource>
    {
    }
}
