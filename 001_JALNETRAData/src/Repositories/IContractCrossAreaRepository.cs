using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ContractCrossArea, with no members beyond IRepository.
    /// </summary>
    public interface IContractCrossAreaRepository : IRepository<ContractCrossArea>
    {
    }
}
