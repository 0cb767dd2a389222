/*
 * Declares file access for PrioritizationItemFile that returns PrioritizationItemFileWithoutBinary
 * projections: all files, those of one item, one by file id, or those matching a predicate.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JALNETRA.Data.Repositories
{
    public interface IPrioritizationItemFileRepository : IRepository<PrioritizationItemFile>
    {
        IEnumerable<PrioritizationItemFileWithoutBinary> GetAllWithoutBinary();
        IEnumerable<PrioritizationItemFileWithoutBinary> GetManyByPrioritizationItemWithoutBinary(int PrioritizationItemId);
        PrioritizationItemFileWithoutBinary GetWithoutBinary(int PrioritizationItemFileId);
        /// <summary>
        /// The predicate is an expression over the full entity, while results come back as the
        /// projection type.
        /// </summary>
        IEnumerable<PrioritizationItemFileWithoutBinary> GetManyWithoutBinary(Expression<System.Func<PrioritizationItemFile, bool>> where);
    }
}
