/*
 * Reads ProjectFile rows as FileWithoutBinary objects and copies only the listed metadata fields,
 * so columns outside that list are never selected. Each query method starts from the context's
 * ProjectFile set, filters it, and projects the same ten fields. The list methods return an
 * unexecuted query that runs when it is enumerated, so the context must still be alive at that
 * point.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
    public class ProjectFileRepository : RepositoryBaseLob<ProjectFile>, IProjectFileRepository
    {
        public ProjectFileRepository(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
            // LogDebug runs on the shared context as soon as the repository is built, before any
            // of the query methods below.
            DataContext.LogDebug();
        }

        public IEnumerable<FileWithoutBinary> GetAllWithoutBinary()
        {
            // No filter is applied, so rows with DisabledAt set are returned too, and ProjectId is
            // left out of the projection.
            return DataContext.ProjectFile.Select(f => new FileWithoutBinary()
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

        public IEnumerable<FileWithoutBinary> GetManyByProjectWithoutBinary(int projectId)
        {
            // This matches on ProjectId only, and rows come back in database order, not sorted by
            // OrderBy.
            return DataContext.ProjectFile.Where(f => f.ProjectId == projectId).Select(f => new FileWithoutBinary()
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

        public IEnumerable<FileWithoutBinary> GetManyWithoutBinary(System.Linq.Expressions.Expression<System.Func<ProjectFile, bool>> where)
        {
            // Because where is an expression tree, it is translated into the query along with the
            // projection instead of running in memory.
            return DataContext.ProjectFile.Where(where).Select(f => new FileWithoutBinary()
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

        public FileWithoutBinary GetWithoutBinary(int ProjectFileId)
        {
            // Returns null when no row has this id; Where with FirstOrDefault fetches at most one
            // row.
            return DataContext.ProjectFile.Where(f => f.Id == ProjectFileId)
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
