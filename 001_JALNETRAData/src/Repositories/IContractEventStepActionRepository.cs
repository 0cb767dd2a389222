using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ContractEventStepAction, with no members beyond IRepository.
    /// </summary>
    public interface IContractEventStepActionRepository : IRepository<ContractEventStepAction>
    {
    }
}
