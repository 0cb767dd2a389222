/*
 * Gives SystemMail entities a repository on RepositoryBase from the given IDatabaseFactory, with
 * only inherited members.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class SystemMailRepository : RepositoryBase<SystemMail>, ISystemMailRepository
    {
        public SystemMailRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
