/*
 * Manages the actions recorded on a prioritization item and the resource rows linked to each
 * action. Reads turn actions into DTOs that join resource ids with ';' and names with '; ', and
 * AddResources splits that id string back into rows. Add, Edit and Delete wrap their repository
 * calls in a TransactionScope and commit through Save on the shared unit of work; errors are
 * logged and rethrown. GetNewAction prepares an unsaved DTO whose resources come either from the
 * prioritization's participants or from the item's own resources.
 */
using AutoMapper;
using JALNETRA.Common.Log;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Prioritization;
using JALNETRA.DataTransfer.PrioritizationItem;
using JALNETRA.DataTransfer.PrioritizationItemAction;
using JALNETRA.DataTransfer.PrioritizationItemResource;
using JALNETRA.Services.Mappings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Transactions;

namespace JALNETRA.Services {

    /// <summary>
    /// No ServiceBehavior attribute is set, so WCF's default instancing and concurrency apply to
    /// this class.
    /// </summary>
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PrioritizationItemActionService : IPrioritizationItemActionService {
        private readonly IPrioritizationItemActionRepository _PrioritizationItemActionRepository;
        private readonly IPrioritizationItemActionResourceRepository _PrioritizationItemActionResourceRepository;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Each instance creates its own LogManager, used for debug dumps of incoming DTOs and for
        /// error logs before rethrowing.
        /// </summary>
        private readonly LogManager _log = new LogManager();

        #region Ctor

        /// <summary>
        /// The injected repositories are used as given; Save only commits their changes if they
        /// share the unit of work's database context.
        /// </summary>
        public PrioritizationItemActionService(IUnitOfWork unitOfWork, IPrioritizationItemActionRepository PrioritizationItemActionRepository, IPrioritizationItemActionResourceRepository PrioritizationItemActionResourceRepository) {
            this._unitOfWork = unitOfWork;
            this._PrioritizationItemActionRepository = PrioritizationItemActionRepository;
            this._PrioritizationItemActionResourceRepository = PrioritizationItemActionResourceRepository;
        }

        /// <summary>
        /// One new factory goes to the unit of work and both repositories, so a single Commit
        /// covers an action and its resource rows.
        /// </summary>
        public PrioritizationItemActionService() {
            var dbFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(dbFactory);
            this._PrioritizationItemActionRepository = new PrioritizationItemActionRepository(dbFactory);
            this._PrioritizationItemActionResourceRepository = new PrioritizationItemActionResourceRepository(dbFactory);
        }

        #endregion Ctor

        #region PrioritizationItemAction

        /// <summary>
        /// Maps every action to DTOs through the static AutoMapper Mapper.
        /// </summary>
        public IEnumerable<DTOPrioritizationItemAction> GetAll() {
            var action = _PrioritizationItemActionRepository.GetAll();
            return Mapper.Map<IEnumerable<DTOPrioritizationItemAction>>(action);
        }

        /// <summary>
        /// A repository method returns each action with its resource ids and names, which are
        /// joined here, newest CreationAt first. For ids u1 and u2, ResourceIds becomes "u1;u2",
        /// the form AddResources splits again.
        /// </summary>
        public IEnumerable<DTOPrioritizationItemAction> GetByDemandItemsId(Int32 PrioritizationItemId) {
            return _PrioritizationItemActionRepository
                .GetPrioritizationItemActionWithResources(PrioritizationItemId)
                .Select(x => new DTOPrioritizationItemAction {
                    Id = x.Id,
                    CreatedBy = x.CreatedBy,
                    CreationAt = x.CreationAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    IsOfficial = x.IsOfficial,
                    PrioritizationItemId = x.PrioritizationItemId,
                    ResourceIds = String.Join(";", x.ResourceIds),
                    ResourceNames = String.Join("; ", x.ResourceNames)
                })
                .OrderByDescending(x => x.CreationAt);
        }

        /// <summary>
        /// Uses the same projection and newest-first order as above, with isOfficial passed to the
        /// repository method as an extra argument.
        /// </summary>
        public IEnumerable<DTOPrioritizationItemAction> GetByDemandItemsIdAndOfficial(Int32 PrioritizationItemId, String isOfficial) {
            return _PrioritizationItemActionRepository
                .GetPrioritizationItemActionWithResources(PrioritizationItemId, isOfficial)
                .Select(x => new DTOPrioritizationItemAction {
                    Id = x.Id,
                    CreatedBy = x.CreatedBy,
                    CreationAt = x.CreationAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    IsOfficial = x.IsOfficial,
                    PrioritizationItemId = x.PrioritizationItemId,
                    ResourceIds = String.Join(";", x.ResourceIds),
                    ResourceNames = String.Join("; ", x.ResourceNames)
                }).OrderByDescending(x => x.CreationAt);
        }

        /// <summary>
        /// A null or empty term returns all actions. Otherwise an action matches when term is a
        /// substring of its Description or of its IsOfficial value, so a term of Y also picks
        /// actions marked "Y". Each name is first name and last name joined by a space.
        /// </summary>
        public IEnumerable<DTOPrioritizationItemAction> GetByTerm(String term, String sortBy, Boolean sortDirection) {
            var result = (String.IsNullOrEmpty(term)
                            ? _PrioritizationItemActionRepository.GetAll()
                            : _PrioritizationItemActionRepository.GetMany(x => x.Description.ToString().Contains(term) || x.IsOfficial.Contains(term)))
                        .Select(x => new DTOPrioritizationItemAction {
                            Id = x.Id,
                            CreatedBy = x.CreatedBy,
                            CreationAt = x.CreationAt,
                            Description = x.Description,
                            DisabledAt = x.DisabledAt,
                            DisabledBy = x.DisabledBy,
                            IsOfficial = x.IsOfficial,
                            PrioritizationItemId = x.PrioritizationItemId,
                            ResourceIds = String.Join(";", x.PrioritizationItemActionResource.Select(p => p.Resource)),
                            ResourceNames = String.Join("; ", x.PrioritizationItemActionResource.Select(p => p.SystemUser_Resource.Name + " " + p.SystemUser_Resource.LastName))
                        });

            // Only an exactly empty sortBy falls back to ascending CreationAt, oldest first, the
            // reverse of the per-item readers above.
            return sortBy != ""
                   ? result.OrderBy(sortBy, sortDirection)
                   : result.OrderBy(x => x.CreationAt);
        }

        /// <summary>
        /// Returns actions that have at least one resource row for the given resource id, with no
        /// sorting.
        /// </summary>
        public IEnumerable<DTOPrioritizationItemAction> GetByResourceId(String resourceId) {
            return _PrioritizationItemActionRepository.GetMany(p => p.PrioritizationItemActionResource.Any(x => x.Resource == resourceId)).Select(x => new DTOPrioritizationItemAction {
                Id = x.Id,
                CreatedBy = x.CreatedBy,
                CreationAt = x.CreationAt,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                IsOfficial = x.IsOfficial,
                PrioritizationItemId = x.PrioritizationItemId,
                ResourceIds = String.Join(";", x.PrioritizationItemActionResource.Select(p => p.Resource)),
                ResourceNames = String.Join("; ", x.PrioritizationItemActionResource.Select(p => p.SystemUser_Resource.Name + " " + p.SystemUser_Resource.LastName))
            });
        }

        /// <summary>
        /// Unlike the list readers, this one also copies Target; it builds the id and name strings
        /// from the action's loaded resource rows.
        /// </summary>
        public DTOPrioritizationItemAction Get(Int32 Id) {
            var prioritizationItemAction = _PrioritizationItemActionRepository.GetById(Id);

            var DTOPrioritizationItemAction = new DTOPrioritizationItemAction {
                Id = prioritizationItemAction.Id,
                Target = prioritizationItemAction.Target,
                CreatedBy = prioritizationItemAction.CreatedBy,
                CreationAt = prioritizationItemAction.CreationAt,
                Description = prioritizationItemAction.Description,
                DisabledAt = prioritizationItemAction.DisabledAt,
                DisabledBy = prioritizationItemAction.DisabledBy,
                IsOfficial = prioritizationItemAction.IsOfficial,
                PrioritizationItemId = prioritizationItemAction.PrioritizationItemId,
                ResourceIds = String.Join(";", prioritizationItemAction.PrioritizationItemActionResource.Select(p => p.Resource)),
                ResourceNames = String.Join("; ", prioritizationItemAction.PrioritizationItemActionResource.Select((p => p.SystemUser_Resource.Name + " " + p.SystemUser_Resource.LastName)))
            };

            return DTOPrioritizationItemAction;
        }

        public void Add(DTOPrioritizationItemAction dtoPrioritizationItemAction) {
            try {
                var prioritizationItemAction = new Domain.Entities.PrioritizationItemAction();
                // The mapped entity replaces the instance created on the line before, so only the
                // mapping decides its fields.
                prioritizationItemAction = Mapper.Map<Domain.Entities.PrioritizationItemAction>(dtoPrioritizationItemAction);

                _log.LogObjDebug(dtoPrioritizationItemAction);

                // The action is added and saved first, so its generated Id is copied to the DTO
                // before AddResources uses it as PrioritizationItemActionId.
                using (TransactionScope transactionScope = new TransactionScope()) {
                    _PrioritizationItemActionRepository.Add(prioritizationItemAction);
                    Save();

                    dtoPrioritizationItemAction.Id = prioritizationItemAction.Id;
                    AddResources(dtoPrioritizationItemAction.ResourceIds, dtoPrioritizationItemAction);

                    // The second Save commits the resource rows staged by AddResources. Complete
                    // lets the scope commit both saves together; leaving the block without it
                    // rolls both back.
                    Save();
                    transactionScope.Complete();
                }
            }
            catch (Exception ex) {
                _log.LogError(this.GetType(), "Error on Add Demand/PrioritizationItemAction");
                _log.LogError(this.GetType(), ex);

                // throw; rethrows after logging and keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Replaces an action's resource rows but saves nothing; the caller's Save commits the
        /// changes. A null string leaves existing rows untouched. Any other string, even an empty
        /// one, first stages deletion of every row for the action Id and then one new row per
        /// entry. For "u1;;u2" two rows are added, each stamped with the DTO's CreatedBy and the
        /// current local time.
        /// </summary>
        public void AddResources(String ResourceIds, DTOPrioritizationItemAction dtoPrioritizationItemAction) {
            try {
                if (ResourceIds != null) {
                    // Empty entries are dropped, so "u1;" gives one entry, and each entry becomes
                    // a row.
                    var Resources = ResourceIds.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // The delete is keyed on the DTO Id, which is why Add copies the saved
                    // entity's Id into the DTO first.
                    _PrioritizationItemActionResourceRepository.Delete(p => p.PrioritizationItemActionId == dtoPrioritizationItemAction.Id);

                    if (ResourceIds != null) {
                        foreach (var Resource in Resources) {
                            var PrioritizationItemActionResource = new Domain.Entities.PrioritizationItemActionResource {
                                PrioritizationItemActionId = dtoPrioritizationItemAction.Id,
                                Resource = Resource,
                                CreatedBy = dtoPrioritizationItemAction.CreatedBy,
                                CreationAt = DateTime.Now
                            };

                            _PrioritizationItemActionResourceRepository.Add(PrioritizationItemActionResource);
                        }
                    }
                }
            }
            catch (Exception ex) {
                _log.LogError(this.GetType(), string.Format("Error on Demand/PrioritizationItemActionResouce - {0}", MethodBase.GetCurrentMethod()));
                _log.LogError(this.GetType(), ex);

                throw;
            }
        }

        public void Delete(int id, string user) {
            try {
                // The action is loaded before the scope opens. ToList takes a copy, so deleting
                // rows does not change the collection being walked. Resource rows are removed
                // before the action, and one Save commits all of it.
                var prioritizationItemAction = _PrioritizationItemActionRepository.GetById(id);
                using (var transaction = new TransactionScope()) {

                    prioritizationItemAction.PrioritizationItemActionResource.ToList().ForEach(r => {
                        _PrioritizationItemActionResourceRepository.Delete(r);
                    });

                    _PrioritizationItemActionRepository.Delete(prioritizationItemAction);
                    Save();
                    transaction.Complete();
                }
            }
            catch (Exception ex) {
                _log.LogError(this.GetType(), string.Format("Error on Demand/PrioritizationItemActionService/{0}", MethodBase.GetCurrentMethod()));
                _log.LogError(this.GetType(), ex);

                throw;
            }
        }

        public void Edit(DTOPrioritizationItemAction dtoPrioritizationItemAction) {
            try {

                var prioritizationItemAction = new Domain.Entities.PrioritizationItemAction();
                prioritizationItemAction = Mapper.Map<Domain.Entities.PrioritizationItemAction>(dtoPrioritizationItemAction);


                _log.LogObjDebug(dtoPrioritizationItemAction);

                using (TransactionScope transactionScope = new TransactionScope()) {
                    // Resource rows are replaced before the action is updated, and both changes go
                    // out in the single Save below inside the same scope.
                    AddResources(dtoPrioritizationItemAction.ResourceIds, dtoPrioritizationItemAction);
                    _PrioritizationItemActionRepository.Update(prioritizationItemAction);

                    Save();
                    transactionScope.Complete();
                }
            }
            catch (Exception ex) {
                _log.LogError(this.GetType(), "Error on Edit Demand/PrioritizationItemAction");
                _log.LogError(this.GetType(), ex);
                throw;
            }
        }

        /// <summary>
        /// Builds a DTO for a new action on the item without saving it; if the item is not found,
        /// only PrioritizationItemId is set. An official action takes the participant ids of the
        /// item's prioritization and is marked "Y". Otherwise it takes the item's resources with
        /// ResourceTypeId up to 2, joined with ';', and is marked "N". The other services are
        /// created directly here rather than injected.
        /// </summary>
        public DTOPrioritizationItemAction GetNewAction(Int32 prioritizationItemId, Boolean isOfficial) {
            var prioritizationItemService = new PrioritizationItemService();

            var demandItem = prioritizationItemService.Get(prioritizationItemId);
            var DTOPrioritizationItemAction = new DTOPrioritizationItemAction();

            DTOPrioritizationItemAction.PrioritizationItemId = prioritizationItemId;

            if (demandItem != null) {
                if (isOfficial) {
                    var prioritization = new PrioritizationService().Get(demandItem.PrioritizationId);

                    DTOPrioritizationItemAction.ResourceIds = prioritization.ParticipantsIds;
                    DTOPrioritizationItemAction.IsOfficial = "Y";
                }
                else {
                    var prioritizationItemResources = new PrioritizationItemResourceService().GetByDemandItemsId(prioritizationItemId)
                                             .Where(p => p.ResourceTypeId <= 2);

                    DTOPrioritizationItemAction.ResourceIds = string.Join(";", prioritizationItemResources.Select(p => p.ResourceId));
                    DTOPrioritizationItemAction.IsOfficial = "N";
                }
            }

            return DTOPrioritizationItemAction;
        }
        #endregion PrioritizationItemAction

        /// <summary>
        /// Commits everything staged by the repositories through the shared unit of work; Add,
        /// Delete and Edit rely on it.
        /// </summary>
        public void Save() {
            _unitOfWork.Commit();
        }
    }
}
