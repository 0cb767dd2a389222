/*
 * Repository for ClosedTestFile whose extra reads return TestFileWithoutBinary results: all of
 * them, those of one test, or one by id.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JALNETRA.Data.Repositories
{
    public interface IClosedTestFileRepository : IRepository<ClosedTestFile>
    {
        IEnumerable<TestFileWithoutBinary> GetAllWithoutBinary();

        IEnumerable<TestFileWithoutBinary> GetManyByTestWithoutBinary(int testId);

        TestFileWithoutBinary GetWithoutBinary(int testFileId);

        /// <summary>
        /// This filter is written against TestFile, not ClosedTestFile.
        /// </summary>
        IEnumerable<TestFileWithoutBinary> GetManyWithoutBinary(Expression<Func<TestFile, bool>> where);
    }
}
