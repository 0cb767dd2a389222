using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for Contract, with no members beyond IRepository.
    /// </summary>
    public interface IContractRepository : IRepository<Contract>
    {
    }
}
