/*
 * Reads and writes the delayed-step warning entries of an event step template, each linking a
 * template to a resource. Both constructors give the repository and the unit of work the same
 * database factory, so changes staged by the repository are committed by Save through the unit of
 * work. Reads turn entities into DTOs and add the linked resource's name. The add, delete and edit
 * methods each stage one change and then call Save, so every write is committed on its own rather
 * than batched with other calls.
 */
using AutoMapper;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Services.Mappings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Transactions;

namespace JALNETRA.Services {

    /// <summary>
    /// PerCall gives each call a new instance, so the repository and unit of work fields are never
    /// shared between requests, even with Multiple concurrency.
    /// </summary>
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class EventStepTemplateWarnWhenDelayedService : Base.ServiceBase, IEventStepTemplateWarnWhenDelayedService {
        private readonly IEventStepTemplateWarnWhenDelayedRepository _EventStepTemplateWarnWhenDelayedRepository;
        private readonly IUnitOfWork _unitOfWork;

        #region Ctor

        /// <summary>
        /// The repository is built on the factory taken from the given unit of work, not injected,
        /// so both work on one context and Save commits what the repository stages.
        /// </summary>
        public EventStepTemplateWarnWhenDelayedService(IUnitOfWork unitOfWork, IContractRepository ContractRepository) {
            this._unitOfWork = unitOfWork;
            IDatabaseFactory dbFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._EventStepTemplateWarnWhenDelayedRepository = new EventStepTemplateWarnWhenDelayedRepository(dbFactory);
        }

        /// <summary>
        /// One new factory is handed to both the unit of work and the repository, for the same
        /// reason as in the other constructor.
        /// </summary>
        public EventStepTemplateWarnWhenDelayedService() {
            var dbFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(dbFactory);
            this._EventStepTemplateWarnWhenDelayedRepository = new EventStepTemplateWarnWhenDelayedRepository(dbFactory);
        }

        #endregion Ctor

        #region Base

        public void Save() {
            _unitOfWork.Commit();
        }

        #endregion Base

        #region EventStepTemplateWarnWhenDelayed

        /// <summary>
        /// Returns every entry for the template, each with the resource name read through the
        /// SystemUser_Resource navigation. A non-empty sortBy goes to the OrderBy extension with
        /// that key and direction. A null or empty sortBy returns the rows in the order the
        /// repository gives them.
        /// </summary>
        public IEnumerable<DTOEventStepTemplateWarnWhenDelayed> GetWarnWhenDelayedByEventStepTemplateId(int EventStepTemplateId, string sortBy, bool sortDirection) {
            IEnumerable<DTOEventStepTemplateWarnWhenDelayed> result = null;

            var Count = _EventStepTemplateWarnWhenDelayedRepository.GetMany(x => x.EventStepTemplateId == EventStepTemplateId).Select(x => new DTOEventStepTemplateWarnWhenDelayed {
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                EventStepTemplateId = x.EventStepTemplateId,
                ResourceId = x.ResourceId,
                Id = x.Id,
                ResourceName = x.SystemUser_Resource.Name
            });
            if (!String.IsNullOrEmpty(sortBy))
                result = Count.OrderBy(sortBy, sortDirection);
            else
                result = Count;
            return result;
        }

        /// <summary>
        /// Copies the entity with that id into a new DTO field by field, including the resource
        /// name from its navigation property.
        /// </summary>
        public DTOEventStepTemplateWarnWhenDelayed GetWarnWhenDelayed(int id) {
            var EventStepTemplateWarnRepository = _EventStepTemplateWarnWhenDelayedRepository.GetById(id);
            return new DTOEventStepTemplateWarnWhenDelayed() {
                ResourceId = EventStepTemplateWarnRepository.ResourceId,
                EventStepTemplateId = EventStepTemplateWarnRepository.EventStepTemplateId,
                CreatedBy = EventStepTemplateWarnRepository.CreatedBy,
                CreatedAt = EventStepTemplateWarnRepository.CreatedAt,
                Id = EventStepTemplateWarnRepository.Id,
                ResourceName = EventStepTemplateWarnRepository.SystemUser_Resource.Name
            };
        }

        /// <summary>
        /// Only the five key and audit fields reach the new entity; the DTO's ResourceName is not
        /// written, and Save commits the row at once.
        /// </summary>
        public void AddWarnWhenDelayed(DTOEventStepTemplateWarnWhenDelayed WarnWhenDelayed) {

            var EventStepTemplateWarnWhenDelayed = new Domain.Entities.EventStepTemplateWarnWhenDelayed() {
                CreatedAt = WarnWhenDelayed.CreatedAt,
                CreatedBy = WarnWhenDelayed.CreatedBy,
                EventStepTemplateId = WarnWhenDelayed.EventStepTemplateId,
                ResourceId = WarnWhenDelayed.ResourceId,
                Id = WarnWhenDelayed.Id
            };
            _EventStepTemplateWarnWhenDelayedRepository.Add(EventStepTemplateWarnWhenDelayed);

            Save();
        }

        /// <summary>
        /// The entity is loaded first because the repository's Delete takes an entity, not an id;
        /// Save then commits the removal.
        /// </summary>
        public void DeleteWarnWhenDelayed(int id) {
            var EventStepTemplateWarnWhenDelayed = _EventStepTemplateWarnWhenDelayedRepository.GetById(id);
            _EventStepTemplateWarnWhenDelayedRepository.Delete(EventStepTemplateWarnWhenDelayed);
            Save();
        }

        /// <summary>
        /// A new entity is built from the DTO rather than loaded, so the DTO's Id is what names the
        /// row passed to Update; as in the add path, ResourceName is not carried over.
        /// </summary>
        public void EditWarnWhenDelayed(DTOEventStepTemplateWarnWhenDelayed WarnWhenDelayed) {
            var EventStepTemplateWarnWhenDelayed = new Domain.Entities.EventStepTemplateWarnWhenDelayed() {
                ResourceId = WarnWhenDelayed.ResourceId,
                EventStepTemplateId = WarnWhenDelayed.EventStepTemplateId,
                CreatedBy = WarnWhenDelayed.CreatedBy,
                CreatedAt = WarnWhenDelayed.CreatedAt,
                Id = WarnWhenDelayed.Id
            };
            _EventStepTemplateWarnWhenDelayedRepository.Update(EventStepTemplateWarnWhenDelayed);

            Save();
        }
        #endregion EventStepTemplateWarnWhenDelayed

        #region Helpers

        private string GetWarnWhenDelayedName(Domain.Entities.EventStepTemplateWarnWhenDelayed EventStepTemplateWarnWhenDelayed) {
            string WarnWhenDelayedName = String.Empty;
            return WarnWhenDelayedName;
        }

        #endregion Helpers
    }
}
