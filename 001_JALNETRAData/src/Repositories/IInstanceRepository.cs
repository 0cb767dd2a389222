/*
 * Extends Instance access with a query that returns InstanceTreeView rows.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IInstanceRepository : IRepository<Instance>
    {
        IEnumerable<InstanceTreeView> GetInstanceTreeView();
    }
}
