using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for SupplierContactDevice, with no members beyond IRepository.
    /// </summary>
    public interface ISupplierContactDeviceRepository : IRepository<SupplierContactDevice>
    {
    }
}
