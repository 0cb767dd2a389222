/*
 * Extends Area access with a query that returns AreaTreeView rows.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IAreaRepository : IRepository<Area>
    {
        IEnumerable<AreaTreeView> GetAreaTreeView();
    }
}
