using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for Questionaire, with no members beyond IRepository.
    /// </summary>
    public interface IQuestionaireRepository : IRepository<Questionaire>
    {
    }
}
