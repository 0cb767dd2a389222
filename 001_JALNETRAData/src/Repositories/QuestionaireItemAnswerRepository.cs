/*
 * Repository for QuestionaireItemAnswer records that adds nothing beyond the base operations and
 * the factory-taking constructor.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    
    public class QuestionaireItemAnswerRepository : RepositoryBase<QuestionaireItemAnswer>, IQuestionaireItemAnswerRepository
    {
        public QuestionaireItemAnswerRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

    }
    
}
