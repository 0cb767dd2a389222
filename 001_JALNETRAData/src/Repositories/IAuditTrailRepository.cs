using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for AuditTrail, with no members beyond IRepository.
    /// </summary>
    public interface IAuditTrailRepository : IRepository<AuditTrail>
    {
    }
}
