/*
 * Repository for ProjectStepPredecessor records; it hands the database factory to the base class
 * and adds nothing else.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    
    public class ProjectStepPredecessorRepository : RepositoryBase<ProjectStepPredecessor>, IProjectStepPredecessorRepository
    {
        public ProjectStepPredecessorRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
    
}
