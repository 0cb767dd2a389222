using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for Country, with no members beyond IRepository.
    /// </summary>
    public interface ICountryRepository : IRepository<Country>
    {
    }
}
