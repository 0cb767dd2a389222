using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for MeetingStatus, with no members beyond IRepository.
    /// </summary>
    public interface IMeetingStatusRepository : IRepository<MeetingStatus>
    {
    }
}
