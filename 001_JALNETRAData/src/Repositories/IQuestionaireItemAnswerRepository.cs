using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for QuestionaireItemAnswer, with no members beyond IRepository.
    /// </summary>
    public interface IQuestionaireItemAnswerRepository : IRepository<QuestionaireItemAnswer>
    {
    }
}
