/*
 * System type repository with only the inherited Entity Framework operations, all on the factory's
 * shared core context.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    #region SystemTypeRepository

    public class SystemTypeRepository : RepositoryBase<SystemType>, ISystemTypeRepository
    {

        #region Constructors

        public SystemTypeRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {

        }

        #endregion Constructors
    }

    #endregion SystemTypeRepository
}
