using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for Currency, with no members beyond IRepository.
    /// </summary>
    public interface ICurrencyRepository : IRepository<Currency>
    {
    }
}
