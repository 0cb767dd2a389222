/*
 * Adds to EventStepTemplate access a tree-view query for one event template id.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IEventStepTemplateRepository : IRepository<EventStepTemplate>
    {
        IEnumerable<EventStepTemplateTreeView> GetEventStepTemplateTreeView(int EventTemplateId);
    }
}
