using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for IssueCriticity, with no members beyond IRepository.
    /// </summary>
    public interface IIssueCriticityRepository : IRepository<IssueCriticity>
    {
    }
}
