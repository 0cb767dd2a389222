/*
 * Loads the actions of a prioritization item together with the resources assigned to each. Both
 * overloads build the same PrioritizationItemActionWithResources projection. They reach resources
 * through the PrioritizationItemActionResource links and each link's SystemUser_Resource. Each
 * calls ToList, so the query, nested lists included, runs before the method returns.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
    public class PrioritizationItemActionRepository : RepositoryBase<PrioritizationItemAction>, IPrioritizationItemActionRepository
    {
        public PrioritizationItemActionRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }

        /// <summary>
        /// Returns every action of the item whatever its IsOfficial value; an item with no actions
        /// gives an empty list.
        /// </summary>
        public IEnumerable<PrioritizationItemActionWithResources> GetPrioritizationItemActionWithResources(int prioritizationItemId)
        {
            // Each name is Name, one space, then LastName, so Name "A" and LastName "B" give "A
            // B"; ResourceIds is read from the same links.
            return DataContext.PrioritizationItemAction.Where(x => x.PrioritizationItemId == prioritizationItemId).Select(x => new PrioritizationItemActionWithResources
            {
                Id = x.Id,
                CreatedBy = x.CreatedBy,
                CreationAt = x.CreationAt,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                IsOfficial = x.IsOfficial,
                PrioritizationItemId = x.PrioritizationItemId,
                ResourceIds = x.PrioritizationItemActionResource.Select(p => p.Resource),
                ResourceNames = x.PrioritizationItemActionResource.Select(p => p.SystemUser_Resource.Name + " " + p.SystemUser_Resource.LastName)
            }).ToList();
        }

        /// <summary>
        /// Same projection as the single-argument overload, but keeps only actions whose IsOfficial
        /// string equals isOfficial as the database compares them.
        /// </summary>
        public IEnumerable<PrioritizationItemActionWithResources> GetPrioritizationItemActionWithResources(int prioritizationItemId, string isOfficial)
        {
            return DataContext.PrioritizationItemAction.Where(x => x.PrioritizationItemId == prioritizationItemId && x.IsOfficial == isOfficial).Select(x => new PrioritizationItemActionWithResources
            {
                Id = x.Id,
                CreatedBy = x.CreatedBy,
                CreationAt = x.CreationAt,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                IsOfficial = x.IsOfficial,
                PrioritizationItemId = x.PrioritizationItemId,
                ResourceIds = x.PrioritizationItemActionResource.Select(p => p.Resource),
                ResourceNames = x.PrioritizationItemActionResource.Select(p => p.SystemUser_Resource.Name + " " + p.SystemUser_Resource.LastName)
            }).ToList();
        }
    }
}
