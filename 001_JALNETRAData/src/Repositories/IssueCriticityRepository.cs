/*
 * Gives access to IssueCriticity entities through the generic repository base, passing the
 * database factory straight through unchanged.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class IssueCriticityRepository : RepositoryBase<IssueCriticity>, IIssueCriticityRepository
    {
        public IssueCriticityRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {

        }
    }
}
