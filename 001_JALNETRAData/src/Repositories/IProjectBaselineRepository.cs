using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ProjectBaseline, with no members beyond IRepository.
    /// </summary>
    public interface IProjectBaselineRepository : IRepository<ProjectBaseline>
    {
    }
}
