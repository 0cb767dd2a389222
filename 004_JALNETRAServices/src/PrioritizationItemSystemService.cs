/*
 * Serves the links between prioritization items and systems over WCF, including each link's vendor
 * backlog flag, vendor ticket and disable fields. The read methods build
 * DTOPrioritizationItemSystem objects by hand with one repeated field list, taking
 * SystemEntityName from the linked SystemEntity's Name. Add and Edit go the other way and use
 * AutoMapper to turn DTOs into entities. Each write stages its change on the repository and then
 * calls Save, which commits the unit of work.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using JALNETRA.DataTransfer.PrioritizationItemSystem;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Collections.Generic;

using System;
using System.Linq;
using AutoMapper;
using AutoMapper.QueryableExtensions;

using JALNETRA.Data;


namespace JALNETRA.Services
{
    /// <summary>
    /// No ServiceBehavior attribute is set on this class, so WCF's default instancing and
    /// concurrency settings apply.
    /// </summary>
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PrioritizationItemSystemService : IPrioritizationItemSystemService
    {
        /// <summary>
        /// Holds the link rows. In the parameterless constructor it is built from the same
        /// DatabaseFactory as _unitOfWork.
        /// </summary>
        private readonly IPrioritizationItemSystemRepository _PrioritizationItemSystemRepository;
        private readonly IUnitOfWork _unitOfWork;

        public PrioritizationItemSystemService(IUnitOfWork unitOfWork, IPrioritizationItemSystemRepository PrioritizationItemSystemRepository)
        {
            _unitOfWork = unitOfWork;
            _PrioritizationItemSystemRepository = PrioritizationItemSystemRepository;
        }

        /// <summary>
        /// Creates one DatabaseFactory and passes that same instance to both the unit of work and
        /// the repository.
        /// </summary>
        public PrioritizationItemSystemService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _PrioritizationItemSystemRepository = new PrioritizationItemSystemRepository(databaseFactory);
        }

        public IEnumerable<DTOPrioritizationItemSystem> GetAll()
        {
            // Returns every link, disabled ones included, because nothing filters on DisabledAt or
            // DisabledBy.
            return _PrioritizationItemSystemRepository.GetAll().Select(x => new DTOPrioritizationItemSystem()
            {
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                IsVendorBacklog = x.IsVendorBacklog,
                PrioritizationItemId = x.PrioritizationItemId,
                SystemEntityName = x.SystemEntity.Name,
                SystemId = x.SystemId,
                VendorTicketId = x.VendorTicketId,
            });
        }


        /// <summary>
        /// Returns the system links whose PrioritizationItemId equals the argument, in the order
        /// the repository gives them, disabled ones included.
        /// </summary>
        public IEnumerable<DTOPrioritizationItemSystem> GetByDemandItemsId(int PrioritizationItemId)
        {
            return _PrioritizationItemSystemRepository.GetMany(p => p.PrioritizationItemId == PrioritizationItemId).Select(x => new DTOPrioritizationItemSystem()
            {
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                IsVendorBacklog = x.IsVendorBacklog,
                PrioritizationItemId = x.PrioritizationItemId,
                SystemEntityName = x.SystemEntity.Name,
                SystemId = x.SystemId,
                VendorTicketId = x.VendorTicketId,
            });
        }

        public IEnumerable<DTOPrioritizationItemSystem> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            IEnumerable<DTOPrioritizationItemSystem> PrioritizationItemSystems;


            // A null or empty term returns all links. Otherwise a link matches when the text form
            // of IsVendorBacklog contains the term, or the system's name contains it. For example,
            // term "Pay" matches a link to a system named "Payroll".
            if (String.IsNullOrEmpty(term))
                PrioritizationItemSystems = _PrioritizationItemSystemRepository.GetAll().Select(x => new DTOPrioritizationItemSystem()
                {
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    IsVendorBacklog = x.IsVendorBacklog,
                    PrioritizationItemId = x.PrioritizationItemId,
                    SystemEntityName = x.SystemEntity.Name,
                    SystemId = x.SystemId,
                    VendorTicketId = x.VendorTicketId,
                });
            else
                PrioritizationItemSystems = _PrioritizationItemSystemRepository.GetMany(x => x.IsVendorBacklog.ToString().Contains(term) || x.SystemEntity.Name.Contains(term)).Select(x => new DTOPrioritizationItemSystem()
                {
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    IsVendorBacklog = x.IsVendorBacklog,
                    PrioritizationItemId = x.PrioritizationItemId,
                    SystemEntityName = x.SystemEntity.Name,
                    SystemId = x.SystemId,
                    VendorTicketId = x.VendorTicketId,
                });

            // With an empty sortBy, the links come back oldest first by CreatedAt. Any other
            // value, null included, goes to the string-named OrderBy with the given direction.
            if (sortBy != "")
                return PrioritizationItemSystems.OrderBy(sortBy, sortDirection);
            else
                return PrioritizationItemSystems.OrderBy(x => x.CreatedAt);
        }

        /// <summary>
        /// The second argument is the system part of the two-part key, and it comes back in the DTO
        /// as SystemId.
        /// </summary>
        public DTOPrioritizationItemSystem Get(int PrioritizationItemId, int SystemEntityId )
        {
            PrioritizationItemSystem _DBPrioritizationItemSystem = _PrioritizationItemSystemRepository.GetById(PrioritizationItemId, SystemEntityId);
            // Copies the same fields as the list projections, so a single lookup and a list entry
            // for the same link carry the same values.
            return new DTOPrioritizationItemSystem()
            {
                CreatedAt = _DBPrioritizationItemSystem.CreatedAt,
                CreatedBy = _DBPrioritizationItemSystem.CreatedBy,
                DisabledAt = _DBPrioritizationItemSystem.DisabledAt,
                DisabledBy = _DBPrioritizationItemSystem.DisabledBy,
                IsVendorBacklog = _DBPrioritizationItemSystem.IsVendorBacklog,
                PrioritizationItemId = _DBPrioritizationItemSystem.PrioritizationItemId,
                SystemEntityName = _DBPrioritizationItemSystem.SystemEntity.Name,
                SystemId = _DBPrioritizationItemSystem.SystemId,
                VendorTicketId = _DBPrioritizationItemSystem.VendorTicketId,
            };
        }

        /// <summary>
        /// AutoMapper builds the entity from the DTO, and the entity is added and committed in the
        /// same call.
        /// </summary>
        public void Add(DTOPrioritizationItemSystem dtoPrioritizationItemSystem)
        {
            PrioritizationItemSystem _PrioritizationItemSystem = new PrioritizationItemSystem();
            _PrioritizationItemSystem = Mapper.Map<PrioritizationItemSystem>(dtoPrioritizationItemSystem);
            _PrioritizationItemSystemRepository.Add(_PrioritizationItemSystem);
            Save();
        }

        public void Delete(int id, string user)
        {
        }

        /// <summary>
        /// Update receives an entity built entirely from the DTO, so the stored link takes the
        /// DTO's value for every mapped property, the disable fields included.
        /// </summary>
        public void Edit(DTOPrioritizationItemSystem dtoPrioritizationItemSystem)
        {
            PrioritizationItemSystem _PrioritizationItemSystem = new PrioritizationItemSystem();
            _PrioritizationItemSystem = Mapper.Map<PrioritizationItemSystem>(dtoPrioritizationItemSystem);
            _PrioritizationItemSystemRepository.Update(_PrioritizationItemSystem);
            Save();
        }

        /// <summary>
        /// Commits the pending changes held by the unit of work; Add and Edit call it right after
        /// staging their change.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}
