using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ProjectStepResource, with no members beyond IRepository.
    /// </summary>
    public interface IProjectStepResourceRepository : IRepository<ProjectStepResource>
    {
    }
}
