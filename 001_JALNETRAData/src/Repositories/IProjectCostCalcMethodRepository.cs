using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ProjectCostCalcMethod, with no members beyond IRepository.
    /// </summary>
    public interface IProjectCostCalcMethodRepository : IRepository<ProjectCostCalcMethod>
    {
    }
}
