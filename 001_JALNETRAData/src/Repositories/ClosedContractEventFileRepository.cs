/*
 * Gives access to ClosedContractEventFile records through RepositoryBaseLob; it adds no members of
 * its own and only forwards the factory.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class ClosedContractEventFileRepository : RepositoryBaseLob<ClosedContractEventFile>, IClosedContractEventFileRepository
	{
		public ClosedContractEventFileRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
