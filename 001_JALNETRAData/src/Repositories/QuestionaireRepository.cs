/*
 * Questionaire repository that adds nothing to the inherited Entity Framework operations, which
 * work on the factory's shared core context.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    #region QuestionaireRepository

    public class QuestionaireRepository : RepositoryBase<Questionaire>, IQuestionaireRepository
    {
        #region Constructors

        public QuestionaireRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {

        }

        #endregion Constructors

    }


    #endregion QuestionaireRepository
}
