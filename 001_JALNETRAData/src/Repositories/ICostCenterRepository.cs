using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for CostCenter, with no members beyond IRepository.
    /// </summary>
    public interface ICostCenterRepository : IRepository<CostCenter>
    {
    }
}
