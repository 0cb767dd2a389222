using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ProjectStepPredecessor, with no members beyond IRepository.
    /// </summary>
    public interface IProjectStepPredecessorRepository : IRepository<ProjectStepPredecessor>
    {
    }
}
