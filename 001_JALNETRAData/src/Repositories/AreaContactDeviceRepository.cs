/*
 * Gives data access to AreaContactDevice records; it adds no members and passes the database
 * factory to RepositoryBase.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class AreaContactDeviceRepository : RepositoryBase<AreaContactDevice>, IAreaContactDeviceRepository
	{
		public AreaContactDeviceRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
