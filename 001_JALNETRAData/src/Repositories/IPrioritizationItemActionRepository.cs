/*
 * Declares the data-access contract for PrioritizationItemAction, adding to the generic repository
 * lookups of actions with resources for one prioritization item.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IPrioritizationItemActionRepository : IRepository<PrioritizationItemAction>
    {
        IEnumerable<PrioritizationItemActionWithResources> GetPrioritizationItemActionWithResources(int prioritizationItemId);
        /// <summary>
        /// Overload adding an isOfficial string filter.
        /// </summary>
        IEnumerable<PrioritizationItemActionWithResources> GetPrioritizationItemActionWithResources(int prioritizationItemId, string isOfficial);
    }
}
