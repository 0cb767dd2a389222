/*
 * Repository for Feature records that only forwards the database factory to the base repository.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    
    public class FeatureRepository : RepositoryBase<Feature>, IFeatureRepository
    {
        public FeatureRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
    
}
