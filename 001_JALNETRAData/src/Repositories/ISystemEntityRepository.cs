/*
 * Declares a SystemEntity query returning the whole entity tree view, taking no filter.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface ISystemEntityRepository : IRepository<SystemEntity>
    {
        IEnumerable<SystemEntityTreeView> GetSystemEntityTreeView();
    }
}
