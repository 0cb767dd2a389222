/*
 * Repository for MeetingStatus records; it passes the database factory to the base and adds no
 * queries.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    
    public class MeetingStatusRepository : RepositoryBase<MeetingStatus>, IMeetingStatusRepository
    {
        public MeetingStatusRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
    
}
