/*
 * Repository for ClosedPrioritizationItemFile that adds reads returning
 * PrioritizationItemFileWithoutBinary results: all of them, those of one prioritization item, one
 * by file id, or those matching a filter.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JALNETRA.Data.Repositories
{
    public interface IClosedPrioritizationItemFileRepository : IRepository<ClosedPrioritizationItemFile>
    {
        IEnumerable<PrioritizationItemFileWithoutBinary> GetAllWithoutBinary();

        IEnumerable<PrioritizationItemFileWithoutBinary> GetManyByPrioritizationItemWithoutBinary(int PrioritizationItemId);

        PrioritizationItemFileWithoutBinary GetWithoutBinary(int PrioritizationItemFileId);

        /// <summary>
        /// The filter is typed on PrioritizationItemFile, not on ClosedPrioritizationItemFile.
        /// </summary>
        IEnumerable<PrioritizationItemFileWithoutBinary> GetManyWithoutBinary(Expression<Func<PrioritizationItemFile, bool>> where);
    }
}
