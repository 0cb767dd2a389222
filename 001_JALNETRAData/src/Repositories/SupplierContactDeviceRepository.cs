/*
 * Gives SupplierContactDevice entities a repository on RepositoryBase, built from the supplied
 * IDatabaseFactory, adding nothing else.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class SupplierContactDeviceRepository : RepositoryBase<SupplierContactDevice>, ISupplierContactDeviceRepository
    {
        public SupplierContactDeviceRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
