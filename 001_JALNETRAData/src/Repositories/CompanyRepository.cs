/*
 * Repository for Company records with only the inherited base operations and no queries of its
 * own.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class CompanyRepository : RepositoryBase<Company>, ICompanyRepository
    {
        public CompanyRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
}
