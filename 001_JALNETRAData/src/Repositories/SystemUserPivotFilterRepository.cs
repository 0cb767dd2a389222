/*
 * Gives SystemUserPivotFilter entities a repository on RepositoryBase from the supplied
 * IDatabaseFactory, with only inherited members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class SystemUserPivotFilterRepository : RepositoryBase<SystemUserPivotFilter>, ISystemUserPivotFilterRepository
    {
        public SystemUserPivotFilterRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
