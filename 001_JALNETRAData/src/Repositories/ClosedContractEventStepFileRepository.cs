/*
 * Gives access to ClosedContractEventStepFile records through RepositoryBaseLob; the only code
 * here is the constructor that forwards the factory.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class ClosedContractEventStepFileRepository : RepositoryBaseLob<ClosedContractEventStepFile>, IClosedContractEventStepFileRepository
	{
		public ClosedContractEventStepFileRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
