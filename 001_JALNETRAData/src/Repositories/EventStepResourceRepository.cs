/*
 * Gives data access to EventStepResource records through RepositoryBase, adding nothing beyond the
 * constructor.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class EventStepResourceRepository : RepositoryBase<EventStepResource>, IEventStepResourceRepository
	{
		public EventStepResourceRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
