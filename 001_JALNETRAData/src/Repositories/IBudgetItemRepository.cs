using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for BudgetItem, with no members beyond IRepository.
    /// </summary>
    public interface IBudgetItemRepository : IRepository<BudgetItem>
    {
    }
}
