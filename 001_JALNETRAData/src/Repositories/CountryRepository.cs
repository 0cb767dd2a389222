/*
 * Country repository that adds nothing to the inherited Entity Framework operations, which run
 * against the factory's shared core context.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    #region CountryRepository

    public class CountryRepository : RepositoryBase<Country>, ICountryRepository
    {
        #region Constructors

        public CountryRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {

        }

        #endregion Constructors

    }

    #endregion CountryRepository
}
