/*
 * Serves the resources assigned to event step templates as a per-call WCF service, mapping
 * EventStepTemplateResource entities to and from DTOEventStepTemplateResource. The listing filters
 * by template id, projects each row with the resource's name taken from SystemUser_Resource, and
 * applies a sort named by string only when one is given. Add, Edit and Delete each stage a single
 * repository change and then call Save, which commits the unit of work. Both constructors put the
 * resource repository on the same database factory as the unit of work so that Commit persists
 * what it stages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Base;
using JALNETRA.Data.Infrastructure;
using System.ServiceModel;
using JALNETRA.Services.Mappings;
using System.ServiceModel.Activation;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Data;
using JALNETRA.Common;

namespace JALNETRA.Services
{

    [AutomapServiceBehavior]
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class EventStepTemplateResourceService : ServiceBase, IEventStepTemplateResourceService
    {
        private readonly IEventStepTemplateResourceRepository _EventStepTemplateResourceRepository;
        private readonly IEventStepTemplateRepository _EventStepTemplateRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Derives the database factory from the given unit of work; the template repository is
        /// taken as passed in, while the resource repository is built here on that factory.
        /// </summary>
        public EventStepTemplateResourceService(IUnitOfWork unitOfWork, IEventStepTemplateRepository EventStepTemplateRepository)
        {
            this._unitOfWork = unitOfWork;
            this._EventStepTemplateRepository = EventStepTemplateRepository;
            IDatabaseFactory _databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._EventStepTemplateResourceRepository = new EventStepTemplateResourceRepository(_databaseFactory);
        }
        /// <summary>
        /// Creates one database factory and builds the unit of work and both repositories on it, so
        /// a single Commit covers all of them.
        /// </summary>
        public EventStepTemplateResourceService()
        {
            IDatabaseFactory _databaseFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(_databaseFactory);
            this._EventStepTemplateRepository = new EventStepTemplateRepository(_databaseFactory);
            this._EventStepTemplateResourceRepository = new EventStepTemplateResourceRepository(_databaseFactory);
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }

        public IEnumerable<DTOEventStepTemplateResource> GetResourceByEventStepTemplateId(int EventStepTemplateId, string sortBy, bool sortDirection)
        {

            // The DTO projection is built before any ordering, so the sort below runs over the
            // projected DTO sequence rather than over entity rows.
            var qry = _EventStepTemplateResourceRepository.GetMany(x => x.EventStepTemplateId == EventStepTemplateId).Select(x => new DTOEventStepTemplateResource
            {
                EventStepTemplateId = x.EventStepTemplateId,
                ResourceId = x.ResourceId,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                Id = x.Id,
                ResourceName = x.SystemUser_Resource.Name,
            });

            // A null or empty sortBy leaves the filtered sequence in the order the repository
            // returns it; sortDirection only matters when sortBy is set.
            if (!String.IsNullOrEmpty(sortBy))
            {
                return qry.OrderBy(sortBy, sortDirection);
            }

            return qry;
        }

        public DTOEventStepTemplateResource GetResource(int id)
        {

            var x = _EventStepTemplateResourceRepository.GetById(id);

            return new DTOEventStepTemplateResource
            {
                EventStepTemplateId = x.EventStepTemplateId,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                ResourceId = x.ResourceId,
                Id = x.Id,
                ResourceName = x.SystemUser_Resource.Name,
            };
        }

        public void AddResource(DTOEventStepTemplateResource resource)
        {
            // Every field, Id included, is copied from the DTO, so the caller's Id value is what
            // gets staged for insertion.
            var EventStepTemplateResource = new EventStepTemplateResource
            {
                EventStepTemplateId = resource.EventStepTemplateId,
                ResourceId = resource.ResourceId,
                CreatedAt = resource.CreatedAt,
                CreatedBy = resource.CreatedBy,
                Id = resource.Id
            };

            _EventStepTemplateResourceRepository.Add(EventStepTemplateResource);
            Save();

        }

        public void DeleteResource(int id)
        {

            // Loaded first because Delete works on an entity instance, not an id.
            var EventStepTemplateResource = _EventStepTemplateResourceRepository.GetById(id);

            _EventStepTemplateResourceRepository.Delete(EventStepTemplateResource);
            Save();

        }

        public void EditResource(DTOEventStepTemplateResource resource)
        {
            // Constructs a detached entity carrying the DTO's Id and all other fields instead of
            // loading the row, so CreatedAt and CreatedBy are handed to Update exactly as the
            // caller sends them.
            var EventStepTemplateResource = new EventStepTemplateResource
            {
                EventStepTemplateId = resource.EventStepTemplateId,
                CreatedBy = resource.CreatedBy,
                CreatedAt = resource.CreatedAt,
                ResourceId = resource.ResourceId,
                Id = resource.Id
            };

            _EventStepTemplateResourceRepository.Update(EventStepTemplateResource);
            Save();

        }

        private string GetResourceName(EventStepTemplateResource EventStepTemplateResource)
        {
            return string.Empty;
        }
    }
}
