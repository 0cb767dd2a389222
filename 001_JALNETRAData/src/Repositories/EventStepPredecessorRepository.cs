/*
 * Gives data access to EventStepPredecessor records through RepositoryBase, adding nothing beyond
 * the constructor.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class EventStepPredecessorRepository : RepositoryBase<EventStepPredecessor>, IEventStepPredecessorRepository
	{
		public EventStepPredecessorRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
