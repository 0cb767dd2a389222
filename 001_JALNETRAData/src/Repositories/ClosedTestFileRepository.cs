/*
 * Serves closed test-file metadata without the file contents. Every query names eleven scalar
 * fields in its Select, so the generated SQL reads only those columns. A field added to
 * TestFileWithoutBinary stays empty until all four projections copy it. The three collection
 * methods hand back deferred queries, while GetWithoutBinary runs at once and yields one item or
 * null.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;


namespace JALNETRA.Data.Repositories {
    /// <summary>
    /// Repository over closed test files; its queries read DataContext.ClosedTestFile (the filter of
    /// GetManyWithoutBinary, typed on TestFile, reads DataContext.TestFile) and project to
    /// TestFileWithoutBinary, so the file content column is never loaded.
    /// </summary>
    public class ClosedTestFileRepository : RepositoryBaseLob<ClosedTestFile>, IClosedTestFileRepository {
        /// <summary>
        /// The base constructor runs before this body, so LogDebug is called on DataContext only
        /// after the factory has been handed to the base.
        /// </summary>
        public ClosedTestFileRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
            DataContext.LogDebug();
        }
    
        /// <summary>
        /// Nothing executes here: the result is a deferred query, so each enumeration goes to the
        /// database again and must happen while the context is still open.
        /// </summary>
        public IEnumerable<TestFileWithoutBinary> GetAllWithoutBinary() {
            return DataContext.ClosedTestFile
                .Select(f => new TestFileWithoutBinary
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
    
        /// <summary>
        /// Filters on TestId in SQL before projecting; a test with no files gives an empty
        /// sequence, not null.
        /// </summary>
        public IEnumerable<TestFileWithoutBinary> GetManyByTestWithoutBinary(Int32 testId) {
            return DataContext.ClosedTestFile
                .Where(f => f.TestId == testId)
                .Select(f => new TestFileWithoutBinary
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
        
        /// <summary>
        /// Because where is an Expression, Entity Framework turns it into SQL; a predicate calling
        /// methods it cannot translate fails only when the result is enumerated, and a null
        /// predicate makes Where throw.
        /// </summary>
        public IEnumerable<TestFileWithoutBinary> GetManyWithoutBinary(System.Linq.Expressions.Expression<Func<TestFile, bool>> where) {
            return DataContext.TestFile
                    .Where(where)
                    .Select(f => new TestFileWithoutBinary {
                        Id=f.Id,
                        Name = f.Name,
                        CreatedAt=f.CreatedAt,
                        CreatedBy=f.CreatedBy,
                        Description=f.Description,
                        DisabledAt=f.DisabledAt,
                        DisabledBy=f.DisabledBy,
                        OrderBy=f.OrderBy,
                        TestId=f.TestId,
                        FileName=f.FileName,
                        MimeType=f.MimeType
                    });
        }
    
        /// <summary>
        /// FirstOrDefault executes the query immediately and returns null when no row has that Id.
        /// </summary>
        public TestFileWithoutBinary GetWithoutBinary(Int32 testFileId) {
            return DataContext.ClosedTestFile
                .Where(f => f.Id == testFileId)
                .Select(f => new TestFileWithoutBinary
                    {
                        Id=f.Id,
                        Name = f.Name,
                        CreatedAt=f.CreatedAt,
                        CreatedBy=f.CreatedBy,
                        Description=f.Description,
                        DisabledAt=f.DisabledAt,
                        DisabledBy=f.DisabledBy,
                        OrderBy=f.OrderBy,
                        TestId=f.TestId,
                        MimeType=f.MimeType,
                        FileName=f.FileName })
                .FirstOrDefault();
        }
    }
}
