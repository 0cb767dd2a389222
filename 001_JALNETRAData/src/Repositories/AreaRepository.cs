/*
 * Area repository that adds a flat tree-view read, fed by a stored procedure, to the inherited
 * base operations.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
    public class AreaRepository : RepositoryBase<Area>, IAreaRepository
    {
        public AreaRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }
                public IEnumerable<AreaTreeView> GetAreaTreeView()
        {
                 
                // ToList runs the procedure at once, so callers get an already loaded list.
                return DataContext.Database.SqlQuery<AreaTreeView>("legacy.prAreaTreeView").ToList();
        }
    }
}
