using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for SystemMail, with no members beyond IRepository.
    /// </summary>
    public interface ISystemMailRepository : IRepository<SystemMail>
    {
    }
}
