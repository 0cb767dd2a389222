/*
 * Serves, over WCF, the links between an event step and a resource. It lists a step's links and
 * reads, adds, edits or deletes single ones, copying EventStepId, ResourceId, CreatedAt, CreatedBy
 * and Id by hand between EventStepResource and DTOEventStepResource. Every write calls Save before
 * returning, so callers never commit separately.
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
    /// PerCall gives each WCF call its own service instance, so the unit of work and repositories
    /// are not shared across calls.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class EventStepResourceService : ServiceBase, IEventStepResourceService
    {
        #region Fields

        private readonly IEventStepResourceRepository _EventStepResourceRepository;
        private readonly IContractEventStepRepository _EventStepRepository;
        private readonly IUnitOfWork _unitOfWork;
        #endregion Fields

        #region Ctor
        /// <summary>
        /// Builds the resource repository on the given unit of work's own database factory rather
        /// than a new one, so the repository and the Commit in Save use one factory.
        /// </summary>
        public EventStepResourceService(IUnitOfWork unitOfWork, IContractEventStepRepository EventStepRepository)
        {
            this._unitOfWork = unitOfWork;
            this._EventStepRepository = EventStepRepository;
            IDatabaseFactory databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._EventStepResourceRepository = new EventStepResourceRepository(databaseFactory);

        }

        /// <summary>
        /// One new factory is shared by the unit of work and both repositories, keeping them
        /// together.
        /// </summary>
        public EventStepResourceService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _EventStepRepository = new ContractEventStepRepository(databaseFactory);
            _EventStepResourceRepository = new EventStepResourceRepository(databaseFactory);
        }



        /// <summary>
        /// Commits what the repositories have staged; each write method calls this straight after
        /// its repository call.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        #endregion Ctor



        #region Public Methods

        /// <summary>
        /// Filters by EventStepId and projects to DTOs. A null or empty sortBy returns the
        /// projection in whatever order GetMany yields; otherwise the OrderBy overload taking a
        /// property name and direction flag sorts it. A step with no links gives an empty sequence.
        /// </summary>
        public IEnumerable<DTOEventStepResource> GetResourceByEventStepId(int EventStepId, string sortBy, bool sortDirection)
        {
            var query = _EventStepResourceRepository.GetMany(x => x.EventStepId == EventStepId).Select(x => new DTOEventStepResource
            {
                EventStepId = x.EventStepId,
                ResourceId = x.ResourceId,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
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

        public DTOEventStepResource GetResource(int id)
        {
            // If GetById returns null, the property reads below throw a NullReferenceException.
            var dbresourceEventStep = _EventStepResourceRepository.GetById(id);
            DTOEventStepResource resourceEventStep = new DTOEventStepResource
            {
                EventStepId = dbresourceEventStep.EventStepId,
                CreatedBy = dbresourceEventStep.CreatedBy,
                CreatedAt = dbresourceEventStep.CreatedAt,
                ResourceId = dbresourceEventStep.ResourceId,
                Id = dbresourceEventStep.Id
            };

            return resourceEventStep;
        }

        /// <summary>
        /// Copies all five fields, Id included, into a new entity and commits at once, so each call
        /// is a separate commit.
        /// </summary>
        public void AddResource(DTOEventStepResource resource)
        {
            EventStepResource res = new EventStepResource
            {
                EventStepId = resource.EventStepId,
                ResourceId = resource.ResourceId,
                CreatedAt = resource.CreatedAt,
                CreatedBy = resource.CreatedBy,
                Id = resource.Id
            };

            _EventStepResourceRepository.Add(res);
            Save();
        }

        /// <summary>
        /// The row is loaded first because Delete takes an entity, not an id.
        /// </summary>
        public void DeleteResource(int id)
        {
            var dbresourceEventStep = _EventStepResourceRepository.GetById(id);
            _EventStepResourceRepository.Delete(dbresourceEventStep);
            Save();
        }

        /// <summary>
        /// Builds a fresh entity from the DTO instead of loading the stored row, so Update receives
        /// every field as the caller sent it, CreatedAt and CreatedBy included.
        /// </summary>
        public void EditResource(DTOEventStepResource resource)
        {
            EventStepResource res = new EventStepResource
            {
                EventStepId = resource.EventStepId,
                CreatedBy = resource.CreatedBy,
                CreatedAt = resource.CreatedAt,
                ResourceId = resource.ResourceId,
                Id = resource.Id
            };

            _EventStepResourceRepository.Update(res);
            Save();
        }       
        #endregion

        #region Helpers

        private string GetResourceName(EventStepResource EventStepResource)
        {
            return String.Empty;
        }
        #endregion
    }
}
