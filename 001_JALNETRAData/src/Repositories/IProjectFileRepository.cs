/*
 * Declares ProjectFile access returning FileWithoutBinary projections: all files, those of one
 * project, one by file id, or those matching a predicate.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JALNETRA.Data.Repositories
{
    public interface IProjectFileRepository : IRepository<ProjectFile>
    {
        IEnumerable<FileWithoutBinary> GetAllWithoutBinary();
        IEnumerable<FileWithoutBinary> GetManyByProjectWithoutBinary(int testId);
        FileWithoutBinary GetWithoutBinary(int ProjectFileId);
        /// <summary>
        /// The predicate is an expression over ProjectFile, not over FileWithoutBinary.
        /// </summary>
        IEnumerable<FileWithoutBinary> GetManyWithoutBinary(Expression<System.Func<ProjectFile, bool>> where);
    }
}
