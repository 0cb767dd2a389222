using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for Company, with no members beyond IRepository.
    /// </summary>
    public interface ICompanyRepository : IRepository<Company>
    {
    }
}
