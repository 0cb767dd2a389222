/*
 * Gives JalnetraScreen entities a RepositoryBase-backed repository from the given
 * IDatabaseFactory, with only inherited members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class JalnetraScreenRepository : RepositoryBase<JalnetraScreen>, IJalnetraScreenRepository
    {
        public JalnetraScreenRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
