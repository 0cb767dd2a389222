/*
 * Exposes Contract storage through the generic repository base, handing it the database factory
 * and adding no members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ContractRepository : RepositoryBase<Contract>, IContractRepository
    {
        public ContractRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
