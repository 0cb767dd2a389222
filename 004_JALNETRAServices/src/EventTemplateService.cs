/*
 * Exposes event templates as a per-call WCF service: it lists, searches with optional sorting,
 * reads, adds, soft-deletes and edits templates. Each read is projected field by field into
 * DTOEventTemplate, taking the instance name and contract type title from related entities. Adding
 * a template also creates its root step template, whose status is found by title among the step
 * statuses. Every write goes through a repository and ends in Save, which commits the unit of
 * work. The step-template and step-status repositories are built on that unit of work's database
 * factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using JALNETRA.Data;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using System.ServiceModel;
using System.ServiceModel.Activation;
using JALNETRA.Services.Mappings;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Data.Infrastructure;
namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives every service call a new instance, so the repositories and unit of work built
    /// in the constructor live for one call only.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class EventTemplateService : IEventTemplateService
    {
        #region Private fields
        private readonly IEventTemplateRepository _EventTemplateRepository;
        private readonly IEventStepTemplateRepository _EventStepTemplateRepository;
        private readonly IContractEventStepStatusRepository _ContractEventStepStatusRepository;
        private readonly IUnitOfWork _unitOfWork;

        #endregion

        #region Constructor
        /// <summary>
        /// Sets the unit of work and the template repository, and builds the step-template and
        /// step-status repositories on the unit of work's factory, so Save commits what they change.
        /// </summary>
        public EventTemplateService(IUnitOfWork unitOfWork, IEventTemplateRepository EventTemplateRepository)
        {
            _unitOfWork = unitOfWork;
            _EventTemplateRepository = EventTemplateRepository;
            IDatabaseFactory _databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _ContractEventStepStatusRepository = new ContractEventStepStatusRepository(_databaseFactory);
            _EventStepTemplateRepository = new EventStepTemplateRepository(_databaseFactory);
        }
        /// <summary>
        /// Without arguments, one new DatabaseFactory backs the unit of work and all three
        /// repositories, so they all work against the factory the unit of work commits.
        /// </summary>
        public EventTemplateService()
        {
            IDatabaseFactory _databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(_databaseFactory);
            _EventTemplateRepository = new EventTemplateRepository(_databaseFactory);
            _EventStepTemplateRepository = new EventStepTemplateRepository(_databaseFactory);
            _ContractEventStepStatusRepository = new ContractEventStepStatusRepository(_databaseFactory);

        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Select is deferred, so the query runs only when the caller enumerates the result;
        /// Instance and ContractType are read for each template at that point.
        /// </summary>
        public IEnumerable<DTOEventTemplate> GetAll()
        {
            return _EventTemplateRepository.GetAll().Select(x => new DTOEventTemplate
                {
                    CreatedBy = x.CreatedBy,
                    CreationAt = x.CreationAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    Active = x.Active,
                    Id = x.Id,
                    InstanceId = x.InstanceId,
                    InstanceName = x.Instance.Name,
                    ContractTypeId = x.ContractTypeId,
                    ContractTypeTitle = x.ContractType.Title,
                    Title = x.Title

                }
                );
        }
        /// <summary>
        /// Active is a flag string and only "Y" counts; DisabledAt is not checked here, unlike in
        /// GetByTerm.
        /// </summary>
        public IEnumerable<DTOEventTemplate> GetAllActive()
        {
            return _EventTemplateRepository.GetMany(x => x.Active == "Y").Select(x => new DTOEventTemplate
            {
                CreatedBy = x.CreatedBy,
                CreationAt = x.CreationAt,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Active = x.Active,
                Id = x.Id,
                InstanceId = x.InstanceId,
                InstanceName = x.Instance.Name,
                ContractTypeId = x.ContractTypeId,
                ContractTypeTitle = x.ContractType.Title,
                Title = x.Title
            }
                );
        }
        /// <summary>
        /// A null or empty term lists every template whose DisabledAt is null; otherwise a template
        /// matches when its Title or Description contains the term, and disabled ones are still
        /// excluded. For example, term "audit" finds a live template titled "Yearly audit" but not
        /// one with DisabledAt set. Sorting is applied only when sortBy is not the empty string; a
        /// null sortBy is not equal to "" and so also reaches OrderBy.
        /// </summary>
        public IEnumerable<DTOEventTemplate> GetByTerm(string term,string sortBy,bool sortDirection)
        {
            IEnumerable<DTOEventTemplate> q = (string.IsNullOrEmpty(term)) ? _EventTemplateRepository.GetMany(x => x.DisabledAt == null)
                .Select(x => new DTOEventTemplate
                {

                    CreatedBy = x.CreatedBy,
                    CreationAt = x.CreationAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    Active = x.Active,
                    Id = x.Id,
                    InstanceId = x.InstanceId,
                    InstanceName = x.Instance.Name,
                    ContractTypeId = x.ContractTypeId,
                    ContractTypeTitle = x.ContractType.Title,
                    Title = x.Title
                }
                )
                : _EventTemplateRepository.GetMany(x => (x.Title.Contains(term) || x.Description.Contains(term)) && x.DisabledAt == null)
                .Select(x => new DTOEventTemplate
                {

                    CreatedBy = x.CreatedBy,
                    CreationAt = x.CreationAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    Active = x.Active,
                    Id = x.Id,
                    InstanceId = x.InstanceId,
                    InstanceName = x.Instance.Name,
                    ContractTypeId = x.ContractTypeId,
                    ContractTypeTitle = x.ContractType.Title,
                    Title = x.Title

                }
                );
            if (sortBy != "")
                return q.OrderBy(sortBy, sortDirection);
            return q;
        }

        /// <summary>
        /// The result of GetById is read with no null check, so id must name an existing template;
        /// ContractType and Instance must also be reachable to fill the two names.
        /// </summary>
        public DTOEventTemplate Get(int id)
        {
            var q = _EventTemplateRepository.GetById(id);

            var dtoEventTemplate = new DTOEventTemplate
            {

                Active = q.Active,
                ContractTypeId = q.ContractTypeId,
                ContractTypeTitle = q.ContractType.Title,
                CreatedBy = q.CreatedBy,
                Title = q.Title,
                CreationAt = q.CreationAt,
                Description = q.Description,
                DisabledAt = q.DisabledAt,
                DisabledBy = q.DisabledBy,
                Id = q.Id,
                InstanceId = q.InstanceId,
                InstanceName = q.Instance.Name,
            };

            return dtoEventTemplate;
        }

        public int Add(DTOEventTemplate dtoEventTemplate)
        {
            // The root step's status is the first step status whose title contains "Not Started";
            // one must exist, because AddEventStepTemplateRoot reads its Id.
            ContractEventStepStatus ces = _ContractEventStepStatusRepository
                    .GetMany(x => x.Title.Contains("Not Started"))
                    .FirstOrDefault();
            var eventTemplate = new EventTemplate();

            // AutoMapper builds the entity from the DTO according to the configured mapping.
            eventTemplate = Mapper.Map<EventTemplate>(dtoEventTemplate);
            _EventTemplateRepository.Add(eventTemplate);
            // The template is committed before the root step is built; only then is its Id read
            // for the step's EventTemplateId.
            Save();
            AddEventStepTemplateRoot(eventTemplate, ces);
            Save();
            return eventTemplate.Id;
        }
        /// <summary>
        /// Soft delete: the row stays, and DisabledBy and DisabledAt are set to the given user and
        /// the server's local time. Active is left unchanged, so GetByTerm hides the template from
        /// then on, while GetAllActive filters only on Active.
        /// </summary>
        public void Delete(int id, string user)
        {

            var EventTemplate = _EventTemplateRepository.GetById(id);
            EventTemplate.DisabledBy = user;
            EventTemplate.DisabledAt = DateTime.Now;
            _EventTemplateRepository.Update(EventTemplate);
            Save();

        }

        /// <summary>
        /// Update receives a new entity mapped from the DTO rather than one loaded by id, so the
        /// stored template takes the DTO's values for every mapped field.
        /// </summary>
        public void Edit(DTOEventTemplate dtoEventTemplate)
        {

            var EventTemplate = new EventTemplate();
            EventTemplate = Mapper.Map<EventTemplate>(dtoEventTemplate);
            _EventTemplateRepository.Update(EventTemplate);
            Save();


        }
        /// <summary>
        /// Commits all pending changes through the unit of work; every write method here ends with
        /// it.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();

        }
        #endregion


        /// <summary>
        /// Builds the root of the template's step tree: no parent, type "R" and order 10, with
        /// name, creator, creation time and note copied from the template. It commits on its own,
        /// and Add does not use the returned step.
        /// </summary>
        private EventStepTemplate AddEventStepTemplateRoot(EventTemplate EventTemplate, ContractEventStepStatus EventStatus)
        {

            var eventStepTemplateRoot = new EventStepTemplate
            {

                EventStepStatusId = EventStatus.Id,
                ParentId = null,
                EventTemplateId = EventTemplate.Id,
                Name = EventTemplate.Title,
                CreatedBy = EventTemplate.CreatedBy,
                CreatedAt = EventTemplate.CreationAt,
                Note = EventTemplate.Description,
                StepType = "R",
                StepOrder = 10,

            };

            _EventStepTemplateRepository.Add(eventStepTemplateRoot);
            Save();
            return eventStepTemplateRoot;

        }

    }
}
