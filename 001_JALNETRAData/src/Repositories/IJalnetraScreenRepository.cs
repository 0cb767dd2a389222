using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for JalnetraScreen, with no members beyond IRepository.
    /// </summary>
    public interface IJalnetraScreenRepository : IRepository<JalnetraScreen>
    {
    }
}
