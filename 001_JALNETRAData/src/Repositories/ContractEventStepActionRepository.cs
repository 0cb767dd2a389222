/*
 * Gives data access to ContractEventStepAction records through RepositoryBase; the constructor
 * that forwards the factory is its only code.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class ContractEventStepActionRepository : RepositoryBase<ContractEventStepAction>, IContractEventStepActionRepository
	{
		public ContractEventStepActionRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
