using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ClosedContractEventStepFile, with no members beyond IRepository.
    /// </summary>
    public interface IClosedContractEventStepFileRepository : IRepository<ClosedContractEventStepFile>
    {
    }
}
