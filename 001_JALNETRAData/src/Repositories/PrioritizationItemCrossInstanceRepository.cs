/*
 * Exposes PrioritizationItemCrossInstance storage through the generic repository base; the
 * constructor only forwards the database factory, and nothing else is added.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class PrioritizationItemCrossInstanceRepository : RepositoryBase<PrioritizationItemCrossInstance>, IPrioritizationItemCrossInstanceRepository
    {
        public PrioritizationItemCrossInstanceRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
