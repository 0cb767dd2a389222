using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for Holiday, with no members beyond IRepository.
    /// </summary>
    public interface IHolidayRepository : IRepository<Holiday>
    {
    }
}
