/*
 * Gives data access to ContractEventStepStatus records; the constructor only forwards the database
 * factory to RepositoryBase.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class ContractEventStepStatusRepository : RepositoryBase<ContractEventStepStatus>, IContractEventStepStatusRepository
	{
		public ContractEventStepStatusRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
