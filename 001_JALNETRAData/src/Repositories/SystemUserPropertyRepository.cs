/*
 * System user property repository that adds nothing to the inherited Entity Framework operations,
 * which use the factory's shared core context.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    #region SystemUserPropertyRepository

    public class SystemUserPropertyRepository : RepositoryBase<SystemUserProperty>, ISystemUserPropertyRepository
    {

        #region Constructors

        public SystemUserPropertyRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {

        }

        #endregion Constructors
    }

    #endregion SystemUserPropertyRepository
}
