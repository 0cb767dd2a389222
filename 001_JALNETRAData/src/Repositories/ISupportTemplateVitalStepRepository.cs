using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for SupportTemplateVitalStep, with no members beyond IRepository.
    /// </summary>
    public interface ISupportTemplateVitalStepRepository : IRepository<SupportTemplateVitalStep>
    {
    }
}
