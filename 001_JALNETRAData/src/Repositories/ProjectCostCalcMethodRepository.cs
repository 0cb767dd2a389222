/*
 * Gives ProjectCostCalcMethod entities a repository on RepositoryBase, built from the supplied
 * IDatabaseFactory and adding nothing further.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ProjectCostCalcMethodRepository : RepositoryBase<ProjectCostCalcMethod>, IProjectCostCalcMethodRepository
    {
        public ProjectCostCalcMethodRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
