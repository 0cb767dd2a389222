/*
 * Reads TestFile rows as TestFileWithoutBinary objects and copies only the listed metadata fields
 * plus TestId, so columns outside that list are never selected. Each query method starts from the
 * context's TestFile set, filters it, and projects the same eleven fields. The list methods return
 * an unexecuted query that runs on enumeration, so the context must stay alive until the results
 * are read.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
    public class TestFileRepository : RepositoryBaseLob<TestFile>, ITestFileRepository
    {
        public TestFileRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
            // LogDebug runs on the shared context as soon as the repository is built, before any
            // query method can be called.
            DataContext.LogDebug();
        }

        public IEnumerable<TestFileWithoutBinary> GetAllWithoutBinary() {
            // There is no filter, so disabled rows are included; unlike the project file variants,
            // TestId is copied so callers can group files by test.
            return DataContext.TestFile.Select(f => new TestFileWithoutBinary()
            {
                Id = f.Id,
                Name = f.Name,
                CreatedAt = f.CreatedAt,
                CreatedBy = f.CreatedBy,
                Description = f.Description,
                DisabledAt = f.DisabledAt,
                DisabledBy = f.DisabledBy,
                OrderBy = f.OrderBy,
                TestId = f.TestId,
                FileName = f.FileName,
                MimeType = f.MimeType,
            });
        }

        public IEnumerable<TestFileWithoutBinary> GetManyByTestWithoutBinary(int testId)
        {
            // This filters on TestId only and does not sort, so OrderBy is returned as a field,
            // not applied.
            return DataContext.TestFile.Where(f => f.TestId == testId).Select(f => new TestFileWithoutBinary()
            {
                Id = f.Id,
                Name = f.Name,
                CreatedAt = f.CreatedAt,
                CreatedBy = f.CreatedBy,
                Description = f.Description,
                DisabledAt = f.DisabledAt,
                DisabledBy = f.DisabledBy,
                OrderBy = f.OrderBy,
                TestId = f.TestId,
                MimeType = f.MimeType,
                FileName = f.FileName
            });
        }

        public IEnumerable<TestFileWithoutBinary> GetManyWithoutBinary(System.Linq.Expressions.Expression<System.Func<TestFile, bool>> where)
        {
            // The caller's expression is translated together with the projection, so only
            // translatable members may appear in it.
            return DataContext.TestFile.Where(where).Select(f => new TestFileWithoutBinary()
            {
                Id = f.Id,
                Name = f.Name,
                CreatedAt = f.CreatedAt,
                CreatedBy = f.CreatedBy,
                Description = f.Description,
                DisabledAt = f.DisabledAt,
                DisabledBy = f.DisabledBy,
                OrderBy = f.OrderBy,
                TestId = f.TestId,
                FileName = f.FileName,
                MimeType = f.MimeType
            });
        }

        public TestFileWithoutBinary GetWithoutBinary(int testFileId)
        {
            // Returns null when no TestFile has this id; Where with FirstOrDefault fetches one row
            // at most.
            return DataContext.TestFile.Where(f => f.Id == testFileId)
                                 .Select(f => new TestFileWithoutBinary()
                                 {
                                     Id = f.Id,
                                     Name = f.Name,
                                     CreatedAt = f.CreatedAt,
                                     CreatedBy = f.CreatedBy,
                                     Description = f.Description,
                                     DisabledAt = f.DisabledAt,
                                     DisabledBy = f.DisabledBy,
                                     OrderBy = f.OrderBy,
                                     TestId = f.TestId,
                                     MimeType = f.MimeType,
                                     FileName = f.FileName
                                 }).FirstOrDefault();
        }
    }
}
