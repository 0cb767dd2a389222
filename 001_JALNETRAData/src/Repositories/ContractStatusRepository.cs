/*
 * Gives access to ContractStatus entities through the generic repository base, passing the
 * database factory straight through unchanged.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ContractStatusRepository : RepositoryBase<ContractStatus>, IContractStatusRepository
    {
        public ContractStatusRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
