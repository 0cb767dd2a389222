/*
 * Gives data access to ContractEventStepFile records through RepositoryBase, adding nothing beyond
 * the constructor.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class ContractEventStepFileRepository : RepositoryBase<ContractEventStepFile>, IContractEventStepFileRepository
	{
		public ContractEventStepFileRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
