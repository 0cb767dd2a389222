using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for EventStepTemplateResource, with no members beyond IRepository.
    /// </summary>
    public interface IEventStepTemplateResourceRepository : IRepository<EventStepTemplateResource>
    {
    }
}
