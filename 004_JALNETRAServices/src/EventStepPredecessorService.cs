/*
 * Reads and changes the predecessor links of event steps, each holding a step id, a predecessor id
 * and a rationale. Reads are projected to DTOs together with the name of the linked step. Each
 * add, edit and delete is committed at once through Save, which commits the unit of work whose
 * database factory the repository shares.
 */
using AutoMapper;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Base;
using JALNETRA.Services.Mappings;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class EventStepPredecessorService : IEventStepPredecessorService
    {
        private readonly IEventStepPredecessorRepository _EventStepPredecessorRepository;

        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// The predecessor repository is built on the unit of work's factory, so Save commits what it
        /// changes.
        /// </summary>
        public EventStepPredecessorService(IUnitOfWork unitOfWork, IContractEventStepRepository EventStepRepository)
        {
            this._unitOfWork = unitOfWork;
            IDatabaseFactory dbFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._EventStepPredecessorRepository = new EventStepPredecessorRepository(dbFactory);
        }
        /// <summary>
        /// Creates its own factory and shares it between the unit of work and the repository, so
        /// Save commits the repository's changes.
        /// </summary>
        public EventStepPredecessorService()
        {
            var dbFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(dbFactory);
            this._EventStepPredecessorRepository = new EventStepPredecessorRepository(dbFactory);

        }

        /// <summary>
        /// Returns every link whose EventStepId matches, with EventStepName read through the
        /// ContractEventStep navigation property of each row.
        /// </summary>
        public IEnumerable<DTOEventStepPredecessor> GetPredecessorByEventStepId(int EventStepId, string sortBy, bool sortDirection)
        {
            return _EventStepPredecessorRepository.GetMany(x => x.EventStepId == EventStepId)
       .Select(x => new DTOEventStepPredecessor()
       {
           EventStepId = x.EventStepId,
           CreatedAt = x.CreatedAt,
           CreatedBy = x.CreatedBy,
           EventStepPredecessorId = x.EventStepPredecessorId,
           Rationale = x.Rationale,
           Id = x.Id,
           EventStepName = x.ContractEventStep.Name
       });
        }

        /// <summary>
        /// Loads one link by primary key and copies it into a DTO, including the name of the
        /// related ContractEventStep.
        /// </summary>
        public DTOEventStepPredecessor GetPredecessor(int id)
        {
            var c = _EventStepPredecessorRepository.GetById(id);

            return new DTOEventStepPredecessor()
            {
                Id = c.Id,
                EventStepId = c.EventStepId,
                CreatedAt = c.CreatedAt,
                CreatedBy = c.CreatedBy,
                EventStepPredecessorId = c.EventStepPredecessorId,
                Rationale = c.Rationale,
                EventStepName = c.ContractEventStep.Name
            };
        }

        /// <summary>
        /// Id is not copied from the DTO, so the new link's key is left to the store; the link is
        /// committed before the method returns.
        /// </summary>
        public void AddPredecessor(DTOEventStepPredecessor EventStepPredecessor)
        {
            var _EventStepPredecessor = new JALNETRA.Domain.Entities.EventStepPredecessor()
            {
                Rationale = EventStepPredecessor.Rationale,
                EventStepPredecessorId = EventStepPredecessor.EventStepPredecessorId,
                CreatedAt = EventStepPredecessor.CreatedAt,
                CreatedBy = EventStepPredecessor.CreatedBy,
                EventStepId = EventStepPredecessor.EventStepId

            };
            _EventStepPredecessorRepository.Add(_EventStepPredecessor);

            Save();
        }

        /// <summary>
        /// Loads the link by Id, passes that entity to Delete and commits.
        /// </summary>
        public void DeletePredecessor(int id)
        {
            var _EventStepPredecessor = _EventStepPredecessorRepository.GetById(id);
            _EventStepPredecessorRepository.Delete(_EventStepPredecessor);
            Save();
        }

        /// <summary>
        /// The entity is built from the DTO alone, Id included, rather than loaded first, so every
        /// field, CreatedAt and CreatedBy too, comes from the caller.
        /// </summary>
        public void EditPredecessor(DTOEventStepPredecessor EventStepPredecessor)
        {
            var _EventStepPredecessor = new JALNETRA.Domain.Entities.EventStepPredecessor()
            {
                Rationale = EventStepPredecessor.Rationale,
                EventStepPredecessorId = EventStepPredecessor.EventStepPredecessorId,
                CreatedAt = EventStepPredecessor.CreatedAt,
                CreatedBy = EventStepPredecessor.CreatedBy,
                EventStepId = EventStepPredecessor.EventStepId,
                Id = EventStepPredecessor.Id
            };



            _EventStepPredecessorRepository.Update(_EventStepPredecessor);

            Save();

        }

        /// <summary>
        /// Commits every pending change made through the repository in the shared unit of work.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}
