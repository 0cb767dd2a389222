using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for EventStepTemplatePredecessor, with no members beyond IRepository.
    /// </summary>
    public interface IEventStepTemplatePredecessorRepository : IRepository<EventStepTemplatePredecessor>
    {
    }
}
