using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ContractStatus, with no members beyond IRepository.
    /// </summary>
    public interface IContractStatusRepository : IRepository<ContractStatus>
    {
    }
}
