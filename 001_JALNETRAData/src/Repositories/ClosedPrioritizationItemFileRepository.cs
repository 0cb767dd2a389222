/*
 * Reads closed prioritization item file records as PrioritizationItemFileWithoutBinary objects
 * that carry only metadata: id, name, audit stamps, description, order, parent item id, file name
 * and MIME type. Each query method builds a LINQ query against the context and projects rows into
 * that one shape. The methods that return sequences return deferred queries that run only when the
 * caller enumerates them. GetWithoutBinary runs at once and yields a single object or null.
 * Everything else the class offers is inherited from RepositoryBaseLob.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
	/// <summary>
	/// The methods below query the ClosedPrioritizationItemFile set of the context, except
	/// GetManyWithoutBinary, whose filter is typed on PrioritizationItemFile.
	/// </summary>
	public class ClosedPrioritizationItemFileRepository : RepositoryBaseLob<ClosedPrioritizationItemFile>, IClosedPrioritizationItemFileRepository
    {
		public ClosedPrioritizationItemFileRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) {
            // This runs only after base(databaseFactory) has completed, so the base constructor is
            // always finished before DataContext is used here.
            DataContext.LogDebug();
        }

        #region Functions

        /// <summary>
        /// Returns every row with no filter. The result is an unexecuted query, so each enumeration
        /// hits the database again and must happen while the context is still usable.
        /// </summary>
        public IEnumerable<PrioritizationItemFileWithoutBinary> GetAllWithoutBinary()
        {
            return DataContext.ClosedPrioritizationItemFile.Select(f => new PrioritizationItemFileWithoutBinary
            {
                Id = f.Id,
                Name = f.Name,
                CreatedAt = f.CreatedAt,
                CreatedBy = f.CreatedBy,
                Description = f.Description,
                DisabledAt = f.DisabledAt,
                DisabledBy = f.DisabledBy,
                OrderBy = f.OrderBy,
                PrioritizationItemId = f.PrioritizationItemId,
                FileName = f.FileName,
                MimeType = f.MimeType
            });
        }

        /// <summary>
        /// Filters on the parent item id before projecting. An id that matches no row yields an
        /// empty sequence, not null.
        /// </summary>
        public IEnumerable<PrioritizationItemFileWithoutBinary> GetManyByPrioritizationItemWithoutBinary(int PrioritizationItemId)
        {
            return DataContext.ClosedPrioritizationItemFile.Where(f => f.PrioritizationItemId == PrioritizationItemId).Select(f => new PrioritizationItemFileWithoutBinary
            {
                Id = f.Id,
                Name = f.Name,
                CreatedAt = f.CreatedAt,
                CreatedBy = f.CreatedBy,
                Description = f.Description,
                DisabledAt = f.DisabledAt,
                DisabledBy = f.DisabledBy,
                OrderBy = f.OrderBy,
                PrioritizationItemId = f.PrioritizationItemId,
                MimeType = f.MimeType,
                FileName = f.FileName
            });
        }

        /// <summary>
        /// The caller's expression becomes part of the query itself, so it must be one the LINQ
        /// provider can translate rather than arbitrary C# logic.
        /// </summary>
        public IEnumerable<PrioritizationItemFileWithoutBinary> GetManyWithoutBinary(System.Linq.Expressions.Expression<System.Func<PrioritizationItemFile, bool>> where)
        {
            return DataContext.PrioritizationItemFile.Where(where).Select(f => new PrioritizationItemFileWithoutBinary
            {
                Id = f.Id,
                Name = f.Name,
                CreatedAt = f.CreatedAt,
                CreatedBy = f.CreatedBy,
                Description = f.Description,
                DisabledAt = f.DisabledAt,
                DisabledBy = f.DisabledBy,
                OrderBy = f.OrderBy,
                PrioritizationItemId = f.PrioritizationItemId,
                FileName = f.FileName,
                MimeType = f.MimeType
            });
        }

        /// <summary>
        /// Looks up one file by its id. FirstOrDefault returns null when no row has that id, so
        /// callers must check the result before reading its fields.
        /// </summary>
        public PrioritizationItemFileWithoutBinary GetWithoutBinary(int PrioritizationItemFileId)
        {
            return DataContext.ClosedPrioritizationItemFile.Where(f => f.Id == PrioritizationItemFileId).Select(f => new PrioritizationItemFileWithoutBinary
            {
                Id = f.Id,
                Name = f.Name,
                CreatedAt = f.CreatedAt,
                CreatedBy = f.CreatedBy,
                Description = f.Description,
                DisabledAt = f.DisabledAt,
                DisabledBy = f.DisabledBy,
                OrderBy = f.OrderBy,
                PrioritizationItemId = f.PrioritizationItemId,
                MimeType = f.MimeType,
                FileName = f.FileName
            }).FirstOrDefault();
        }

        #endregion
    }
}
