using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for TestStatus, with no members beyond IRepository.
    /// </summary>
    public interface ITestStatusRepository : IRepository<TestStatus>
    {
    }
}
