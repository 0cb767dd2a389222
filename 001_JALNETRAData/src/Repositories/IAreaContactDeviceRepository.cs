using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for AreaContactDevice, with no members beyond IRepository.
    /// </summary>
    public interface IAreaContactDeviceRepository : IRepository<AreaContactDevice>
    {
    }
}
