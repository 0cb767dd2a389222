/*
 * Gives access to BudgetStatus entities through the generic repository base, passing the database
 * factory straight through unchanged.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class BudgetStatusRepository : RepositoryBase<BudgetStatus>, IBudgetStatusRepository
    {
        public BudgetStatusRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
