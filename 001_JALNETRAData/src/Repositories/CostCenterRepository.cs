/*
 * Repository for CostCenter records; it adds nothing to the base repository and only passes the
 * factory on.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class CostCenterRepository : RepositoryBase<CostCenter>, ICostCenterRepository
    {
        public CostCenterRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
}
