using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ProjectType, with no members beyond IRepository.
    /// </summary>
    public interface IProjectTypeRepository : IRepository<ProjectType>
    {
    }
}
