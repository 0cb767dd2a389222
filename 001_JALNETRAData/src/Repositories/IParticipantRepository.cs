using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for Participant, with no members beyond IRepository.
    /// </summary>
    public interface IParticipantRepository : IRepository<Participant>
    {
    }
}
