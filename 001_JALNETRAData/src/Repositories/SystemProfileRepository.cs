/*
 * Gives SystemProfile entities a repository on RepositoryBase, built from the supplied
 * IDatabaseFactory and adding no members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class SystemProfileRepository : RepositoryBase<SystemProfile>, ISystemProfileRepository
    {
        public SystemProfileRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
