/*
 * System entity repository that adds a tree-view read from a parameterless stored procedure to the
 * inherited base operations.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
    
    public class SystemEntityRepository : RepositoryBase<SystemEntity>, ISystemEntityRepository
    {
        public SystemEntityRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

        public IEnumerable<SystemEntityTreeView> GetSystemEntityTreeView()
        {
            // ToList runs the procedure at once and loads every row it returns.
            return DataContext.Database.SqlQuery<SystemEntityTreeView>("legacy.prSystemTreeView").ToList();
        }
    }
    
}
