/*
 * Gives ReleaseContent entities a repository on RepositoryBase from the given IDatabaseFactory,
 * with only inherited members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ReleaseContentRepository : RepositoryBase<ReleaseContent>, IReleaseContentRepository
    {
        public ReleaseContentRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
