using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	/// <summary>
	/// Gives data access to EventStepWarnWhenDelayed records; the constructor only forwards the
	/// factory to RepositoryBase.
	/// </summary>
	public class EventStepWarnWhenDelayedRepository : RepositoryBase<EventStepWarnWhenDelayed>, IEventStepWarnWhenDelayedRepository
	{
		public EventStepWarnWhenDelayedRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
