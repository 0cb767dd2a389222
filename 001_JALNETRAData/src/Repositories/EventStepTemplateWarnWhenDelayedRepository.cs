using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	/// <summary>
	/// Gives data access to EventStepTemplateWarnWhenDelayed records; its only code forwards the
	/// database factory to RepositoryBase.
	/// </summary>
	public class EventStepTemplateWarnWhenDelayedRepository : RepositoryBase<EventStepTemplateWarnWhenDelayed>, IEventStepTemplateWarnWhenDelayedRepository
	{
		public EventStepTemplateWarnWhenDelayedRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
