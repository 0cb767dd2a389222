using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ContractCrossInstance, with no members beyond IRepository.
    /// </summary>
    public interface IContractCrossInstanceRepository : IRepository<ContractCrossInstance>
    {
    }
}
