/*
 * Declares TestFile access returning TestFileWithoutBinary projections: all files, those of one
 * test, one by id, or those matching a predicate.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JALNETRA.Data.Repositories
{
    public interface ITestFileRepository : IRepository<TestFile>
    {
        IEnumerable<TestFileWithoutBinary> GetAllWithoutBinary();
        IEnumerable<TestFileWithoutBinary> GetManyByTestWithoutBinary(int testId);
        TestFileWithoutBinary GetWithoutBinary(int testFileId);
        /// <summary>
        /// The predicate targets TestFile itself.
        /// </summary>
        IEnumerable<TestFileWithoutBinary> GetManyWithoutBinary(Expression<System.Func<TestFile, bool>> where);
    }
}
