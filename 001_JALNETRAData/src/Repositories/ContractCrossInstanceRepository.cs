/*
 * Gives data access to ContractCrossInstance records; the constructor forwarding the factory is
 * its only member.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class ContractCrossInstanceRepository : RepositoryBase<ContractCrossInstance>, IContractCrossInstanceRepository
	{
		public ContractCrossInstanceRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
