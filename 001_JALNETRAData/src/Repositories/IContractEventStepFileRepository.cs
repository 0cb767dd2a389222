using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ContractEventStepFile, with no members beyond IRepository.
    /// </summary>
    public interface IContractEventStepFileRepository : IRepository<ContractEventStepFile>
    {
    }
}
