using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for BudgetStatus, with no members beyond IRepository.
    /// </summary>
    public interface IBudgetStatusRepository : IRepository<BudgetStatus>
    {
    }
}
