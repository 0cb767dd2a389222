/*
 * Exposes over WCF the "warn when delayed" entries of an event step, each tying a resource to the
 * step. Entries can be listed per step, read, added, edited or deleted, with EventStepId,
 * ResourceId, CreatedAt, CreatedBy and Id copied by hand between EventStepWarnWhenDelayed and
 * DTOEventStepWarnWhenDelayed. All access goes through one repository built on the unit of work's
 * database factory, and each write ends by committing that unit of work through Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Domain.Entities;

using AutoMapper;
using JALNETRA.DataTransfer;
using JALNETRA.Services.Base;
using System.ServiceModel;
using AspNetCompatibilityRequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode;
using System.ServiceModel.Activation;
using JALNETRA.Services.Mappings;


namespace JALNETRA.Services
{
    /// <summary>
    /// With PerCall each WCF call gets a new instance, so nothing staged in one call's unit of work
    /// leaks into another call.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class EventStepWarnWhenDelayedService : ServiceBase, IEventStepWarnWhenDelayedService
    {
        #region Fields

        private readonly IEventStepWarnWhenDelayedRepository _EventStepWarnWhenDelayedRepository;

        private readonly IUnitOfWork _unitOfWork;
        #endregion Fields

        #region Ctor
        /// <summary>
        /// Reuses the database factory behind the given unit of work for the repository, so the
        /// repository's work and the commit in Save go through the same factory; ContractRepository
        /// is accepted but not stored.
        /// </summary>
        public EventStepWarnWhenDelayedService(IUnitOfWork unitOfWork, IContractRepository ContractRepository)
        {
            this._unitOfWork = unitOfWork;
            IDatabaseFactory databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._EventStepWarnWhenDelayedRepository = new EventStepWarnWhenDelayedRepository(databaseFactory);

        }

        /// <summary>
        /// Creates a single factory and passes it to both the unit of work and the repository.
        /// </summary>
        public EventStepWarnWhenDelayedService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _EventStepWarnWhenDelayedRepository = new EventStepWarnWhenDelayedRepository(databaseFactory);
        }

        /// <summary>
        /// Every add, edit and delete below calls this immediately, so each change is committed on
        /// its own.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        #endregion Ctor

        #region Public Methods

        /// <summary>
        /// Keeps only entries whose EventStepId matches, then maps them to DTOs. Sorting happens
        /// only when sortBy has text, through the OrderBy overload that takes a property name and a
        /// direction flag; a step without entries yields an empty sequence.
        /// </summary>
        public IEnumerable<DTOEventStepWarnWhenDelayed> GetWarnWhenDelayedByEventStepId(int EventStepId, string sortBy, bool sortDirection)
        {
            var query = _EventStepWarnWhenDelayedRepository.GetMany(x => x.EventStepId == EventStepId).Select(x => new DTOEventStepWarnWhenDelayed
            {
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                EventStepId = x.EventStepId,
                ResourceId = x.ResourceId,
                Id = x.Id
            });
            if (!String.IsNullOrEmpty(sortBy))
            {
                return query.OrderBy(sortBy, sortDirection);
            }
            else
            {
                return query;
            }


        }

        public DTOEventStepWarnWhenDelayed GetWarnWhenDelayed(int id)
        {
            // A null result from GetById makes the property reads below throw a
            // NullReferenceException.
            var dbWarnWhenDelayedEventStep = _EventStepWarnWhenDelayedRepository.GetById(id);
            DTOEventStepWarnWhenDelayed warnWhenDelayedEventStep = new DTOEventStepWarnWhenDelayed
            {
                ResourceId = dbWarnWhenDelayedEventStep.ResourceId,
                EventStepId = dbWarnWhenDelayedEventStep.EventStepId,
                CreatedBy = dbWarnWhenDelayedEventStep.CreatedBy,
                CreatedAt = dbWarnWhenDelayedEventStep.CreatedAt,
                Id = dbWarnWhenDelayedEventStep.Id
            };

            return warnWhenDelayedEventStep;
        }

        /// <summary>
        /// The caller supplies every field, Id and the creation stamp included; the entity is added
        /// and committed in the same call.
        /// </summary>
        public void AddWarnWhenDelayed(DTOEventStepWarnWhenDelayed WarnWhenDelayed)
        {
            EventStepWarnWhenDelayed po = new EventStepWarnWhenDelayed
            {
                CreatedAt = WarnWhenDelayed.CreatedAt,
                CreatedBy = WarnWhenDelayed.CreatedBy,
                EventStepId = WarnWhenDelayed.EventStepId,
                ResourceId = WarnWhenDelayed.ResourceId,
                Id = WarnWhenDelayed.Id
            };

            _EventStepWarnWhenDelayedRepository.Add(po);
            Save();
        }

        /// <summary>
        /// Fetches the entity by id because the repository's Delete works on an entity.
        /// </summary>
        public void DeleteWarnWhenDelayed(int id)
        {
            var db = _EventStepWarnWhenDelayedRepository.GetById(id);

            _EventStepWarnWhenDelayedRepository.Delete(db);
            Save();
        }

        /// <summary>
        /// No stored row is loaded; a new entity carrying all five DTO values, Id among them, is
        /// handed to Update and committed, so every field, CreatedAt and CreatedBy included, takes
        /// the value the caller sent.
        /// </summary>
        public void EditWarnWhenDelayed(DTOEventStepWarnWhenDelayed WarnWhenDelayed)
        {
            EventStepWarnWhenDelayed po = new EventStepWarnWhenDelayed
            {
                ResourceId = WarnWhenDelayed.ResourceId,
                EventStepId = WarnWhenDelayed.EventStepId,
                CreatedBy = WarnWhenDelayed.CreatedBy,
                CreatedAt = WarnWhenDelayed.CreatedAt,
                Id = WarnWhenDelayed.Id
            };

            _EventStepWarnWhenDelayedRepository.Update(po);
            Save();
        }

        #endregion


        #region Helpers

        private string GetWarnWhenDelayedName(EventStepWarnWhenDelayed EventStepWarnWhenDelayed)
        {
            return String.Empty;
        }
        #endregion

    }

}
