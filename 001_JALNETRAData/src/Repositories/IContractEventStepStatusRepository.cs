using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ContractEventStepStatus, with no members beyond IRepository.
    /// </summary>
    public interface IContractEventStepStatusRepository : IRepository<ContractEventStepStatus>
    {
    }
}
