using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ContractEventFile, with no members beyond IRepository.
    /// </summary>
    public interface IContractEventFileRepository : IRepository<ContractEventFile>
    {
    }
}
