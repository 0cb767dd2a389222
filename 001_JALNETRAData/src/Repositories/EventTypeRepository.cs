using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	/// <summary>
	/// Gives data access to EventType records, only forwarding the factory to RepositoryBase.
	/// </summary>
	public class EventTypeRepository : RepositoryBase<EventType>, IEventTypeRepository
	{
		public EventTypeRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
