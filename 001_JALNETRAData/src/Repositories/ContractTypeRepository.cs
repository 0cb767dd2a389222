/*
 * Gives data access to ContractType records; it only forwards the factory to RepositoryBase.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class ContractTypeRepository : RepositoryBase<ContractType>, IContractTypeRepository
	{
		public ContractTypeRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
