using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ProjectStepTrigger, with no members beyond IRepository.
    /// </summary>
    public interface IProjectStepTriggerRepository : IRepository<ProjectStepTrigger>
    {
    }
}
