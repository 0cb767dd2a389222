using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for SupplierContact, with no members beyond IRepository.
    /// </summary>
    public interface ISupplierContactRepository : IRepository<SupplierContact>
    {
    }
}
