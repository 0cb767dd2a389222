using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    /// <summary>
    /// Repository contract for PivotDataSource, with no members beyond IRepository.
    /// </summary>
    public interface IPivotDataSourceRepository : IRepository<PivotDataSource>
    {
    }
}
