using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Plain repository for JalnetraSystem records with only base operations.
    /// </summary>
    public class JalnetraSystemRepository : RepositoryBase<JalnetraSystem>, IJalnetraSystemRepository
    {
        public JalnetraSystemRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
}
