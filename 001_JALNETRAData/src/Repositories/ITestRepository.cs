/*
 * Declares Test queries scoped to one release by its id: its test view and its testable content.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface ITestRepository : IRepository<Test>
    {
        IEnumerable<VwTestReleaseView> GetTestRelease(int releaseId);
        IEnumerable<TestableContent> GetTesteableContent(int releaseId);
    }
}
