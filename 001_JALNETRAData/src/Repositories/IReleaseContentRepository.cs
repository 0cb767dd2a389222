using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for ReleaseContent, with no members beyond IRepository.
    /// </summary>
    public interface IReleaseContentRepository : IRepository<ReleaseContent>
    {
    }
}
