/*
 * Repository for Location records with only the base operations, built from the shared database
 * factory.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    
    public class LocationRepository : RepositoryBase<Location>, ILocationRepository
    {
        public LocationRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
    
}
