/*
 * Gives access to FeatureGroup entities through the generic repository base, passing the database
 * factory straight through unchanged.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class FeatureGroupRepository : RepositoryBase<FeatureGroup>, IFeatureGroupRepository
    {
        public FeatureGroupRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
