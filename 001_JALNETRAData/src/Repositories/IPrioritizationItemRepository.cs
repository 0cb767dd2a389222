/*
 * Declares the PrioritizationItem repository contract: views of last and moved items, typed or as
 * dynamic rows with drill-down variants, draft queries per instance, and a change of an item into
 * a project from a template.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IPrioritizationItemRepository : IRepository<PrioritizationItem>
    {
        IEnumerable<VwLastPrioritizationItemView> GetLastPrioritizationItem();
        /// <summary>
        /// The dynamic variants return rows with no compile-time shape, so callers bind members by
        /// name at runtime.
        /// </summary>
        IEnumerable<dynamic> GetDynamicLastPrioritizationItem();
        IEnumerable<dynamic> GetDynamicLastPrioritizationItemDrillDown();
        IEnumerable<dynamic> GetDynamicMovedPrioritizationItem();
        IEnumerable<dynamic> GetDynamicMovedPrioritizationItemDrillDown();
        int ChangePrioritizationItemToProject(int prioritizationItemId, int projectTemplateId, string createdBy);
        IEnumerable<PrioritizationItemDraft> GetDraftItemsByInstance(int instanceId);
        IEnumerable<PrioritizationItemDraft> GetDraftItemsByInstance(int instanceId, string term);
        IEnumerable<PrioritizationItemDraft> GetDraftItemsCommiteeByInstance(int instanceId);
    }
}
