/*
 * Reads prioritization-item file metadata while leaving the file contents out. All four queries
 * project PrioritizationItemFile rows into PrioritizationItemFileWithoutBinary with the same
 * eleven fields, so the SQL selects only those columns. A new field must therefore be copied in
 * every projection. The collection methods return deferred queries that run on enumeration, while
 * GetWithoutBinary runs immediately and may return null.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
    public class PrioritizationItemFileRepository : RepositoryBaseLob<PrioritizationItemFile>, IPrioritizationItemFileRepository
    {
        /// <summary>
        /// The base receives the factory first, so LogDebug below is called on DataContext only
        /// after the base constructor has finished.
        /// </summary>
        public PrioritizationItemFileRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
            DataContext.LogDebug();
        }

        /// <summary>
        /// Projects every row, disabled ones included since nothing here filters on DisabledAt; the
        /// query runs again on each enumeration.
        /// </summary>
        public IEnumerable<PrioritizationItemFileWithoutBinary> GetAllWithoutBinary()
        {
            return DataContext.PrioritizationItemFile
                .Select(f => new PrioritizationItemFileWithoutBinary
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
        /// Matches on PrioritizationItemId in SQL; an item without files gives an empty sequence,
        /// and callers wanting only active files must test DisabledAt themselves.
        /// </summary>
        public IEnumerable<PrioritizationItemFileWithoutBinary> GetManyByPrioritizationItemWithoutBinary(Int32 PrioritizationItemId)
        {
            return DataContext.PrioritizationItemFile
                .Where(f => f.PrioritizationItemId == PrioritizationItemId)
                .Select(f => new PrioritizationItemFileWithoutBinary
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
        /// Takes the predicate as an Expression over PrioritizationItemFile so Entity Framework can
        /// translate it to SQL; untranslatable calls fail at enumeration and a null predicate makes
        /// Where throw.
        /// </summary>
        public IEnumerable<PrioritizationItemFileWithoutBinary> GetManyWithoutBinary(System.Linq.Expressions.Expression<Func<PrioritizationItemFile, bool>> where)
        {
            return DataContext.PrioritizationItemFile
                    .Where(where)
                    .Select(f => new PrioritizationItemFileWithoutBinary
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
        /// FirstOrDefault runs the query right away, returning the matching file's metadata or null
        /// if the Id is unknown.
        /// </summary>
        public PrioritizationItemFileWithoutBinary GetWithoutBinary(Int32 PrioritizationItemFileId)
        {
            return DataContext.PrioritizationItemFile
                .Where(f => f.Id == PrioritizationItemFileId)
                .Select(f => new PrioritizationItemFileWithoutBinary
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
                })
                .FirstOrDefault();
        }
    }
}
