/*
 * Exposes BudgetItem storage through the generic repository base, handing it the database factory
 * and adding no members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class BudgetItemRepository : RepositoryBase<BudgetItem>, IBudgetItemRepository
    {
        public BudgetItemRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
