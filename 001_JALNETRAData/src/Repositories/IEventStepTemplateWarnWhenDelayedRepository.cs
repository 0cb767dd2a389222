using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for EventStepTemplateWarnWhenDelayed, with no members beyond IRepository.
    /// </summary>
    public interface IEventStepTemplateWarnWhenDelayedRepository : IRepository<EventStepTemplateWarnWhenDelayed>
    {
    }
}
