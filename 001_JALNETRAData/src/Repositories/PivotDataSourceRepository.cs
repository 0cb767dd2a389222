/*
 * Gives PivotDataSource entities a repository on RepositoryBase, built from the supplied
 * IDatabaseFactory and adding nothing else.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class PivotDataSourceRepository : RepositoryBase<PivotDataSource>, IPivotDataSourceRepository
    {
        public PivotDataSourceRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
