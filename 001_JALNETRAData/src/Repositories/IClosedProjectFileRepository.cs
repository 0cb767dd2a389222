/*
 * Repository for ClosedProjectFile whose extra reads return FileWithoutBinary results: all of
 * them, those of one project, one by id, or those matching a filter written against
 * ClosedProjectFile.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JALNETRA.Data.Repositories
{
    public interface IClosedProjectFileRepository : IRepository<ClosedProjectFile>
    {
        IEnumerable<FileWithoutBinary> GetAllWithoutBinary();

        IEnumerable<FileWithoutBinary> GetManyByProjectWithoutBinary(int projectId);

        FileWithoutBinary GetWithoutBinary(int ClosedProjectFileId);

        IEnumerable<FileWithoutBinary> GetManyWithoutBinary(Expression<Func<ClosedProjectFile, bool>> where);
    }
}
