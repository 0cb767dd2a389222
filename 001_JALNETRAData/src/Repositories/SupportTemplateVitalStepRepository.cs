/*
 * Gives SupportTemplateVitalStep entities a repository on RepositoryBase from the supplied
 * IDatabaseFactory, with no members of its own.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class SupportTemplateVitalStepRepository : RepositoryBase<SupportTemplateVitalStep>, ISupportTemplateVitalStepRepository
    {
        public SupportTemplateVitalStepRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }
    }
}
