using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ContractEvent, with no members beyond IRepository.
    /// </summary>
    public interface IContractEventRepository : IRepository<ContractEvent>
    {
    }
}
