using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for QuestionaireItem, with no members beyond IRepository.
    /// </summary>
    public interface IQuestionaireItemRepository : IRepository<QuestionaireItem>
    {
    }
}
