/*
 * Gives data access to ContractEvent records; it only forwards the factory to RepositoryBase.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class ContractEventRepository : RepositoryBase<ContractEvent>, IContractEventRepository
	{
		public ContractEventRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
