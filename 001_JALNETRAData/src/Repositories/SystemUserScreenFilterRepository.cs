/*
 * Gives SystemUserScreenFilter entities a repository on RepositoryBase from the supplied
 * IDatabaseFactory, adding nothing beyond inherited members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class SystemUserScreenFilterRepository : RepositoryBase<SystemUserScreenFilter>, ISystemUserScreenFilterRepository
    {
        public SystemUserScreenFilterRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
