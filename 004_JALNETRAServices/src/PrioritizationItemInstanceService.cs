/*
 * Exposes a WCF service that reads and replaces the links between prioritization items and
 * instances. The read path runs two queries over the same item ids and returns the matching items
 * and their linked instances as separate lists, each with duplicates removed. The write path
 * clears each found item's links, adds the new ones, and commits everything once through the unit
 * of work.
 */
using JALNETRA.DataTransfer.PrioritizationItemInstance;

using JALNETRA.Domain.Entities;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Services.Mappings;
using JALNETRA.Data.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Transactions;

namespace JALNETRA.Services
{
    /// <summary>
    /// Per-call instancing gives each request a new service object, so the parameterless
    /// constructor builds a fresh factory, unit of work and repositories for every call.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PrioritizationItemInstanceService : IPrioritizationItemInstanceService
    {
        readonly IPrioritizationItemRepository _PrioritizationItemRepository;
        readonly IPrioritizationItemCrossInstanceRepository _PrioritizationItemCrossInstanceRepository;
        readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// The cross-instance repository is built on the unit of work's factory, so Save commits
        /// what it changes.
        /// </summary>
        public PrioritizationItemInstanceService(IUnitOfWork unitOfWork, IPrioritizationItemRepository PrioritizationItemRepository)
        {
            _unitOfWork = unitOfWork;
            _PrioritizationItemRepository = PrioritizationItemRepository;
            IDatabaseFactory factory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _PrioritizationItemCrossInstanceRepository = new PrioritizationItemCrossInstanceRepository(factory);
        }
        /// <summary>
        /// Both repositories and the unit of work are built on one new DatabaseFactory, which lets
        /// Save commit changes made through either repository.
        /// </summary>
        public PrioritizationItemInstanceService()
        {
            IDatabaseFactory factory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(factory);
            _PrioritizationItemRepository = new PrioritizationItemRepository(factory);
            _PrioritizationItemCrossInstanceRepository = new PrioritizationItemCrossInstanceRepository(factory);
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Returns two independent lists: the items whose Id is in prioritizationItemIds, and every
        /// instance linked to any of them. Grouping removes duplicates, so if items 1 and 2 both
        /// link to instance 7, instance 7 appears once, and the result does not say which item
        /// holds which link. An empty id list gives two empty lists.
        /// </summary>
        public DTOPrioritizationItemInstanceGroup GetPrioritizationItemWithInstances(List<int> prioritizationItemIds)
        {
            var prioritizationItem = _PrioritizationItemRepository
                .GetMany(x => prioritizationItemIds.Contains(x.Id))
                .GroupBy(g => new { g.Id, g.Title })
                .Select(p => new DTOPrioritizationItem
                {
                    Id = p.Key.Id,
                    PrioritizationItemTitle = p.Key.Title
                });

            var instances = _PrioritizationItemCrossInstanceRepository
                .GetMany(x => prioritizationItemIds.Contains(x.PrioritizationItemId))
                .GroupBy(g => new { g.InstanceId, g.Instance.Name })
                .Select(p => new DTOPrioritizationItemInstance
                {
                    Id = p.Key.InstanceId,
                    InstanceName = p.Key.Name,
                });
            return new DTOPrioritizationItemInstanceGroup
            {
                PrioritizationItems = prioritizationItem.ToList(),
                PrioritizationItemInstances = instances.ToList()
            };
        }

        /// <summary>
        /// Replaces the links of every found item with one link per entry of instanceIds, so all
        /// listed items end with the same instance set. Ids with no matching item are skipped, and
        /// an empty instanceIds only removes the existing links.
        /// </summary>
        public void SavePrioritizationItemWithInstances(List<int> prioritizationItemIds, List<int> instanceIds, string systemUser)
        {
            var prioritizationItems = _PrioritizationItemRepository
                .GetMany(x => prioritizationItemIds.Contains(x.Id));

            foreach (var prioritizationItem in prioritizationItems)
            {
                var itemsToDelete = _PrioritizationItemCrossInstanceRepository
                    .GetMany(x => x.PrioritizationItemId == prioritizationItem.Id);

                foreach (var instance in itemsToDelete)
                {
                    _PrioritizationItemCrossInstanceRepository.Delete(instance);

                }
                foreach (var instanceId in instanceIds)
                {
                    _PrioritizationItemCrossInstanceRepository.Add(new PrioritizationItemCrossInstance
                    {
                        CreatedAt = DateTime.Now,
                        CreatedBy = systemUser,
                        InstanceId = instanceId,
                        PrioritizationItemId = prioritizationItem.Id
                    });
                }
            }
            // A single commit at the end persists all the deletions and additions together.
            Save();
        }
        /// <summary>
        /// Grouping by Id does not change whether the sequence is empty, so this returns true
        /// exactly when at least one item is given.
        /// </summary>
        bool ContainsAnyPrioritizationItems(IEnumerable<PrioritizationItem> prioritizationItems)
        {
            var pr = prioritizationItems
              .GroupBy(g => g.Id);

            if (pr.Count() > 0)
                return true;

            return false;
        }
    }
}
