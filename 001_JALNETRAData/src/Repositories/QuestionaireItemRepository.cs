/*
 * Repository for QuestionaireItem records; only the base operations apply, with the factory handed
 * to the base.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    
    public class QuestionaireItemRepository : RepositoryBase<QuestionaireItem>, IQuestionaireItemRepository
    {
        public QuestionaireItemRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
    
}
