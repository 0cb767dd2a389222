using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ClosedContractEventFile, with no members beyond IRepository.
    /// </summary>
    public interface IClosedContractEventFileRepository : IRepository<ClosedContractEventFile>
    {
    }
}
