/*
 * Repository for ClosedProjectStepFile whose extra reads return FileWithoutBinary results: all of
 * them, those of one project step, one by id, or those matching a filter written against
 * ClosedProjectStepFile.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JALNETRA.Data.Repositories
{
    public interface IClosedProjectStepFileRepository : IRepository<ClosedProjectStepFile>
    {
        IEnumerable<FileWithoutBinary> GetAllWithoutBinary();

        IEnumerable<FileWithoutBinary> GetManyByProjectStepWithoutBinary(int projectStepId);

        FileWithoutBinary GetWithoutBinary(int ClosedProjectStepFileId);

        IEnumerable<FileWithoutBinary> GetManyWithoutBinary(Expression<Func<ClosedProjectStepFile, bool>> where);
    }
}
