using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	/// <summary>
	/// Gives data access to EventStepTemplateResource records; the constructor only forwards the
	/// factory to RepositoryBase.
	/// </summary>
	public class EventStepTemplateResourceRepository : RepositoryBase<EventStepTemplateResource>, IEventStepTemplateResourceRepository
	{
		public EventStepTemplateResourceRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
