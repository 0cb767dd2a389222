/*
 * Reads ProjectStepFile rows as FileWithoutBinary objects and copies only the listed metadata
 * fields, so columns outside that list are never selected. Each query method starts from the
 * context's ProjectStepFile set, filters it, and projects the same ten fields. The list methods
 * return an unexecuted query that runs on enumeration, so the context must outlive the caller's
 * use of the result.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
    public class ProjectStepFileRepository : RepositoryBaseLob<ProjectStepFile>, IProjectStepFileRepository
    {
        public ProjectStepFileRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
            // LogDebug runs on the shared context as soon as the repository is built, ahead of any
            // query method on this instance.
            DataContext.LogDebug();
        }

        public IEnumerable<FileWithoutBinary> GetAllWithoutBinary() {
            // Nothing is filtered, so disabled rows come back as well, and ProjectStepId is not
            // carried into the result objects.
            return DataContext.ProjectStepFile.Select(f => new FileWithoutBinary()
            {
                Id = f.Id,
                Name = f.Name,
                CreatedAt = f.CreatedAt,
                CreatedBy = f.CreatedBy,
                Description = f.Description,
                DisabledAt = f.DisabledAt,
                DisabledBy = f.DisabledBy,
                OrderBy = f.OrderBy,
                FileName = f.FileName,
                MimeType = f.MimeType,
            });
        }

        public IEnumerable<FileWithoutBinary> GetManyByProjectStepWithoutBinary(int projectStepId)
        {
            // This matches on ProjectStepId alone, with no ordering, so any use of OrderBy happens
            // on the caller's side.
            return DataContext.ProjectStepFile.Where(f => f.ProjectStepId == projectStepId).Select(f => new FileWithoutBinary()
            {
                Id = f.Id,
                Name = f.Name,
                CreatedAt = f.CreatedAt,
                CreatedBy = f.CreatedBy,
                Description = f.Description,
                DisabledAt = f.DisabledAt,
                DisabledBy = f.DisabledBy,
                OrderBy = f.OrderBy,
                MimeType = f.MimeType,
                FileName = f.FileName
            });
        }

        public IEnumerable<FileWithoutBinary> GetManyWithoutBinary(System.Linq.Expressions.Expression<System.Func<ProjectStepFile, bool>> where)
        {
            // The caller's expression tree becomes part of the translated query, so it must use
            // only members the query provider can translate.
            return DataContext.ProjectStepFile.Where(where).Select(f => new FileWithoutBinary()
            {
                Id = f.Id,
                Name = f.Name,
                CreatedAt = f.CreatedAt,
                CreatedBy = f.CreatedBy,
                Description = f.Description,
                DisabledAt = f.DisabledAt,
                DisabledBy = f.DisabledBy,
                OrderBy = f.OrderBy,
                FileName = f.FileName,
                MimeType = f.MimeType
            });
        }

        public FileWithoutBinary GetWithoutBinary(int ProjectStepFileId)
        {
            // Yields null when the id matches no row; FirstOrDefault limits the fetch to a single
            // row.
            return DataContext.ProjectStepFile.Where(f => f.Id == ProjectStepFileId)
                                 .Select(f => new FileWithoutBinary()
                                 {
                                     Id = f.Id,
                                     Name = f.Name,
                                     CreatedAt = f.CreatedAt,
                                     CreatedBy = f.CreatedBy,
                                     Description = f.Description,
                                     DisabledAt = f.DisabledAt,
                                     DisabledBy = f.DisabledBy,
                                     OrderBy = f.OrderBy,
                                     MimeType = f.MimeType,
                                     FileName = f.FileName
                                 }).FirstOrDefault();
        }
    }
}
