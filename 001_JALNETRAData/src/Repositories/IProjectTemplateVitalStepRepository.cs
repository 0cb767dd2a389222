using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ProjectTemplateVitalStep, with no members beyond IRepository.
    /// </summary>
    public interface IProjectTemplateVitalStepRepository : IRepository<ProjectTemplateVitalStep>
    {
    }
}
