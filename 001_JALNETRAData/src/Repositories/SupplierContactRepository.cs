/*
 * Repository for SupplierContact records; it adds no queries and only hands the database factory
 * to the base.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    
    public class SupplierContactRepository : RepositoryBase<SupplierContact>, ISupplierContactRepository
    {
        public SupplierContactRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
    
}
