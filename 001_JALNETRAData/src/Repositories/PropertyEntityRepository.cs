/*
 * Repository for PropertyEntity records; it forwards the database factory to the base and adds no
 * queries.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    
    public class PropertyEntityRepository : RepositoryBase<PropertyEntity>, IPropertyEntityRepository
    {
        public PropertyEntityRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
    
}
