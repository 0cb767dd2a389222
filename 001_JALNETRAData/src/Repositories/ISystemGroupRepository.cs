/*
 * Declares a SystemGroup query returning the whole group tree view, taking no filter.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface ISystemGroupRepository : IRepository<SystemGroup>
    {
        IEnumerable<SystemGroupTreeView> GetSystemGroupTreeView();
    }
}
