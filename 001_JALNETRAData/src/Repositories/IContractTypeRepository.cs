using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ContractType, with no members beyond IRepository.
    /// </summary>
    public interface IContractTypeRepository : IRepository<ContractType>
    {
    }
}
