/*
 * Exposes create, read, update and delete for predecessor links between event step templates as a
 * per-call WCF service, translating between DTOEventStepTemplatePredecessor and the
 * EventStepTemplatePredecessor entity. Reads project stored rows straight into DTOs, filling
 * EventStepTemplateName from the linked predecessor template. Each write stages one change in the
 * repository and then calls Save, which commits the unit of work, so every Add, Edit or Delete is
 * committed on its own. The repository is built on the same database factory as the unit of work,
 * which is what lets Commit persist the repository's staged changes.
 */
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Infrastructure;
using System.ServiceModel;
using JALNETRA.Services.Mappings;
using System.ServiceModel.Activation;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives each request a new instance, so the repository and unit of work fields are
    /// never shared between requests.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class EventStepTemplatePredecessorService : IEventStepTemplatePredecessorService
    {
        private readonly IEventStepTemplatePredecessorRepository _EventStepTemplatePredecessorRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Takes the database factory from the supplied unit of work so the repository built here
        /// sits on the same factory that Commit later saves through.
        /// </summary>
        public EventStepTemplatePredecessorService(IUnitOfWork unitOfWork, IEventStepTemplateRepository EventStepTemplateRepository)
        {
            this._unitOfWork = unitOfWork;
            IDatabaseFactory _databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._EventStepTemplatePredecessorRepository = new EventStepTemplatePredecessorRepository(_databaseFactory);
        }

        /// <summary>
        /// Builds its own database factory and hands it to both the unit of work and the
        /// repository, so what the repository stages is what Commit sees.
        /// </summary>
        public EventStepTemplatePredecessorService()
        {
            IDatabaseFactory _databaseFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(_databaseFactory);
            this._EventStepTemplatePredecessorRepository = new EventStepTemplatePredecessorRepository(_databaseFactory);
        }


        /// <summary>
        /// Filters links by their owning template id and projects each into a DTO; the
        /// predecessor's display name is read through the EventStepTemplatePredecessor1 navigation
        /// property.
        /// </summary>
        public IEnumerable<DTOEventStepTemplatePredecessor> GetPredecessorByEventStepTemplateId(int EventStepTemplateId, string sortBy, bool sortDirection)
        {
            return _EventStepTemplatePredecessorRepository.GetMany(x => x.EventStepTemplateId == EventStepTemplateId)
                .Select(x => new DTOEventStepTemplatePredecessor
                {
                    EventStepTemplateId = x.EventStepTemplateId,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    EventStepTemplatePredecessorId = x.EventStepTemplatePredecessorId,
                    Rationale = x.Rationale,
                   Id = x.Id,
                    EventStepTemplateName = x.EventStepTemplatePredecessor1.Name
                });

        }

        public DTOEventStepTemplatePredecessor GetPredecessor(int id)
        {

            var x = _EventStepTemplatePredecessorRepository.GetById(id);

            return new DTOEventStepTemplatePredecessor
            {
                Id = x.Id,
                EventStepTemplateId = x.EventStepTemplateId,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                EventStepTemplatePredecessorId = x.EventStepTemplatePredecessorId,
                Rationale = x.Rationale,
                EventStepTemplateName = x.EventStepTemplatePredecessor1.Name
            };
        }

        /// <summary>
        /// Id is left unset on the new entity; the link is staged with Add and then committed by
        /// Save.
        /// </summary>
        public void AddPredecessor(DTOEventStepTemplatePredecessor EventStepTemplatePredecessor)
        {
            var predecessor = new EventStepTemplatePredecessor
            {
                Rationale = EventStepTemplatePredecessor.Rationale,
                EventStepTemplatePredecessorId = EventStepTemplatePredecessor.EventStepTemplatePredecessorId,
                CreatedAt = EventStepTemplatePredecessor.CreatedAt,
                CreatedBy = EventStepTemplatePredecessor.CreatedBy,
                EventStepTemplateId = EventStepTemplatePredecessor.EventStepTemplateId
            };

            _EventStepTemplatePredecessorRepository.Add(predecessor);
            Save();

        }

        public void DeletePredecessor(int id)
        {

            // The link is loaded first because Delete takes an entity instance, not an id.
            var predecessor = _EventStepTemplatePredecessorRepository.GetById(id);

            _EventStepTemplatePredecessorRepository.Delete(predecessor);
            Save();

        }

        public void EditPredecessor(DTOEventStepTemplatePredecessor EventStepTemplatePredecessor)
        {
            // Builds a fresh entity from the DTO, Id included, instead of loading the stored row,
            // so every copied field, CreatedAt and CreatedBy among them, reaches Update exactly as
            // the caller sends it.
            var predecessor = new EventStepTemplatePredecessor
            {
                Rationale = EventStepTemplatePredecessor.Rationale,
                EventStepTemplatePredecessorId = EventStepTemplatePredecessor.EventStepTemplatePredecessorId,
                CreatedAt = EventStepTemplatePredecessor.CreatedAt,
                CreatedBy = EventStepTemplatePredecessor.CreatedBy,
                EventStepTemplateId = EventStepTemplatePredecessor.EventStepTemplateId,
                Id = EventStepTemplatePredecessor.Id
            };

            _EventStepTemplatePredecessorRepository.Update(predecessor);
            Save();

        }

        /// <summary>
        /// Commits everything staged through the shared unit of work; each write method above calls
        /// this itself after staging its change.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}
