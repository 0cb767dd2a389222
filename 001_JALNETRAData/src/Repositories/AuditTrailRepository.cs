/*
 * Gives AuditTrail entities a repository built on RepositoryBase from the supplied
 * IDatabaseFactory, adding no members of its own.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class AuditTrailRepository : RepositoryBase<AuditTrail>, IAuditTrailRepository
    {
        public AuditTrailRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
