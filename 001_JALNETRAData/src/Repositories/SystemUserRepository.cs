/*
 * System user repository with only the inherited Entity Framework operations, all working on the
 * factory's shared core context.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    #region SystemUserRepository

    public class SystemUserRepository : RepositoryBase<SystemUser>, ISystemUserRepository
    {
        #region Constructors

        public SystemUserRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {

        }

        #endregion Constructors

    }

    #endregion SystemUserRepository
}
