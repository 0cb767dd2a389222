using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for SystemUserProjectStepTree, with no members beyond IRepository.
    /// </summary>
    public interface ISystemUserProjectStepTreeRepository : IRepository<SystemUserProjectStepTree>
    {
    }
}
