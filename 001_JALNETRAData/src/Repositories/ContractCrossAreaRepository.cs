/*
 * Gives data access to ContractCrossArea records; it only forwards the database factory to
 * RepositoryBase.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class ContractCrossAreaRepository : RepositoryBase<ContractCrossArea>, IContractCrossAreaRepository
	{
		public ContractCrossAreaRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
