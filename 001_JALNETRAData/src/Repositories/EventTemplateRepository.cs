using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	/// <summary>
	/// Gives data access to EventTemplate records; it only forwards the factory to RepositoryBase.
	/// </summary>
	public class EventTemplateRepository : RepositoryBase<EventTemplate>, IEventTemplateRepository
	{
		public EventTemplateRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
