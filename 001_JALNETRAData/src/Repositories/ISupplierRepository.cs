using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for Supplier, with no members beyond IRepository.
    /// </summary>
    public interface ISupplierRepository : IRepository<Supplier>
    {
    }
}
