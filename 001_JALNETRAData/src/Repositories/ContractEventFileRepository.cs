/*
 * Gives data access to ContractEventFile records through RepositoryBase, adding nothing beyond the
 * constructor.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class ContractEventFileRepository : RepositoryBase<ContractEventFile>, IContractEventFileRepository
	{
		public ContractEventFileRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
