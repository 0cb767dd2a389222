/*
 * Gives data access to EventStepTemplatePredecessor records; the constructor that forwards the
 * factory to RepositoryBase is its only member.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
	public class EventStepTemplatePredecessorRepository : RepositoryBase<EventStepTemplatePredecessor>, IEventStepTemplatePredecessorRepository
	{
		public EventStepTemplatePredecessorRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }
	}
}
