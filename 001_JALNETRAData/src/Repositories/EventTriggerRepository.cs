using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	/// <summary>
	/// Gives data access to EventTrigger records; it only forwards the factory to RepositoryBase.
	/// </summary>
	public class EventTriggerRepository : RepositoryBase<EventTrigger>, IEventTriggerRepository
	{
		public EventTriggerRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
