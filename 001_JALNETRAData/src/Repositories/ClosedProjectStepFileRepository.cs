/*
 * Reads closed project step file records as FileWithoutBinary objects holding only metadata: id,
 * name, audit stamps, description, order, file name and MIME type. All four query methods project
 * the ClosedProjectStepFile set into that shape and differ only in their filter. The step id is
 * not copied into the result. Sequence results are deferred until enumeration, while
 * GetWithoutBinary executes immediately.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
	public class ClosedProjectStepFileRepository : RepositoryBaseLob<ClosedProjectStepFile>, IClosedProjectStepFileRepository
    {
		public ClosedProjectStepFileRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) {
            // The context is used only after base(databaseFactory) has run, once for each
            // repository instance created.
            DataContext.LogDebug();
        }

        #region Functions

        public IEnumerable<Domain.Entities.FileWithoutBinary> GetAllWithoutBinary()
        {
            // This is an unfiltered, deferred query; each enumeration of the result queries the
            // database again.
            return DataContext.ClosedProjectStepFile.Select(f => new Domain.Entities.FileWithoutBinary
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
        /// Matches on ProjectStepId. A step with no files gives an empty sequence, and the step id
        /// itself is not carried in the returned objects.
        /// </summary>
        public IEnumerable<Domain.Entities.FileWithoutBinary> GetManyByProjectStepWithoutBinary(int projectStepId)
        {
            return DataContext.ClosedProjectStepFile.Where(f => f.ProjectStepId == projectStepId).Select(f => new Domain.Entities.FileWithoutBinary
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
        /// The caller's expression is translated into the query's WHERE clause ahead of the
        /// projection, so it must use only members the provider can translate.
        /// </summary>
        public IEnumerable<Domain.Entities.FileWithoutBinary> GetManyWithoutBinary(System.Linq.Expressions.Expression<System.Func<ClosedProjectStepFile, bool>> where)
        {
            return DataContext.ClosedProjectStepFile.Where(where).Select(f => new Domain.Entities.FileWithoutBinary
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
        /// Returns the single matching file's metadata, or null when no row has that id.
        /// </summary>
        public Domain.Entities.FileWithoutBinary GetWithoutBinary(int ClosedProjectStepFileId)
        {
            return DataContext.ClosedProjectStepFile.Where(f => f.Id == ClosedProjectStepFileId).Select(f => new Domain.Entities.FileWithoutBinary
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
