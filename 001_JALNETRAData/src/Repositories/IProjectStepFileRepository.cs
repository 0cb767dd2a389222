/*
 * Declares ProjectStepFile access returning FileWithoutBinary projections, the same type
 * ProjectFile queries return: all files, those of one step, one by id, or those matching a
 * predicate.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JALNETRA.Data.Repositories
{
    public interface IProjectStepFileRepository : IRepository<ProjectStepFile>
    {
        IEnumerable<FileWithoutBinary> GetAllWithoutBinary();
        IEnumerable<FileWithoutBinary> GetManyByProjectStepWithoutBinary(int testId);
        FileWithoutBinary GetWithoutBinary(int ProjectStepFileId);
        /// <summary>
        /// The predicate is written against ProjectStepFile.
        /// </summary>
        IEnumerable<FileWithoutBinary> GetManyWithoutBinary(Expression<System.Func<ProjectStepFile, bool>> where);
    }
}
