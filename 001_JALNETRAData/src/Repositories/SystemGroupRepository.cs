/*
 * System group repository on the core context, adding a tree view read from a stored procedure.
 */
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    #region SystemGroupRepository

    public class SystemGroupRepository : RepositoryBase<SystemGroup>, ISystemGroupRepository
    {

        #region Constructors

        public SystemGroupRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {

        }

        #endregion Constructors

        #region Methods

        public IEnumerable<SystemGroupTreeView> GetSystemGroupTreeView()
        {
            // Runs the procedure through the context's connection and maps result columns to
            // SystemGroupTreeView properties by name. The rows are not tracked by the context.
            return DataContext.Database.SqlQuery<SystemGroupTreeView>("legacy.prSystemGroupTreeView").ToList();
        }

        #endregion
    }

    #endregion SystemGroupRepository
}
