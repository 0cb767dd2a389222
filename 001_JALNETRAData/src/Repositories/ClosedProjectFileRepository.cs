/*
 * Reads closed project file records as FileWithoutBinary objects holding only metadata: id, name,
 * audit stamps, description, order, file name and MIME type. The four query methods share one
 * projection over the ClosedProjectFile set and differ only in their filter. None of them copies
 * the project id into the result. Sequence results are deferred queries that run on enumeration,
 * while GetWithoutBinary runs at once.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
	public class ClosedProjectFileRepository : RepositoryBaseLob<ClosedProjectFile>, IClosedProjectFileRepository
    {
		public ClosedProjectFileRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) {
            // The context is touched only after base(databaseFactory) has run, once for each
            // repository instance created.
            DataContext.LogDebug();
        }

        #region Functions

        public IEnumerable<Domain.Entities.FileWithoutBinary> GetAllWithoutBinary()
        {
            // The query is not run here; it executes again each time the returned sequence is
            // enumerated.
            return DataContext.ClosedProjectFile.Select(f => new Domain.Entities.FileWithoutBinary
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

        /// <summary>
        /// Keeps only files whose ProjectId equals the argument. Because ProjectId is not copied
        /// into the result, callers that need it must keep the id they passed in.
        /// </summary>
        public IEnumerable<Domain.Entities.FileWithoutBinary> GetManyByProjectWithoutBinary(int projectId)
        {
            return DataContext.ClosedProjectFile.Where(f => f.ProjectId == projectId).Select(f => new Domain.Entities.FileWithoutBinary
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

        /// <summary>
        /// The filter can be any translatable expression over ClosedProjectFile. It is applied in
        /// the database query before the projection, so only matching rows are read.
        /// </summary>
        public IEnumerable<Domain.Entities.FileWithoutBinary> GetManyWithoutBinary(System.Linq.Expressions.Expression<System.Func<ClosedProjectFile, bool>> where)
        {
            return DataContext.ClosedProjectFile.Where(where).Select(f => new Domain.Entities.FileWithoutBinary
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

        /// <summary>
        /// Returns null rather than throwing when no closed project file has the given id.
        /// </summary>
        public Domain.Entities.FileWithoutBinary GetWithoutBinary(int ClosedProjectFileId)
        {
            return DataContext.ClosedProjectFile.Where(f => f.Id == ClosedProjectFileId).Select(f => new Domain.Entities.FileWithoutBinary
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

        #endregion
    }
}
