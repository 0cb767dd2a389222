/*
 * Extends ContractEventStep access with a tree-view query scoped to one event id.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IContractEventStepRepository : IRepository<ContractEventStep>
    {
        IEnumerable<ContractEventStepTreeView> GetEventStepTreeView(int EventId);
    }
}
