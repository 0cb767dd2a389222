using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for EventTemplate, with no members beyond IRepository.
    /// </summary>
    public interface IEventTemplateRepository : IRepository<EventTemplate>
    {
    }
}
