using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ProjectTemplate, with no members beyond IRepository.
    /// </summary>
    public interface IProjectTemplateRepository : IRepository<ProjectTemplate>
    {
    }
}
