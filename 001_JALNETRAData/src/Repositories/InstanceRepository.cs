/*
 * Instance repository that adds a tree-view read from a stored procedure to the inherited base
 * operations.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
    
    public class InstanceRepository : RepositoryBase<Instance>, IInstanceRepository
    {
        public InstanceRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }
        public IEnumerable<InstanceTreeView> GetInstanceTreeView()
        {

            // Runs the procedure with no parameters and loads every row it returns into a list.
            return DataContext.Database.SqlQuery<InstanceTreeView>("core.prInstanceTreeView").ToList();
        }

    }
    
}
