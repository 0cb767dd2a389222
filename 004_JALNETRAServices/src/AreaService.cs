/*
 * Maps areas, area contacts and their contact devices between domain entities and DTOs, reading
 * through repositories and writing through them. Reads return lazily projected sequences, so
 * nothing is fetched until the caller enumerates. Each write builds or loads an entity, hands it
 * to a repository and then calls Save, which commits through the shared unit of work. Areas are
 * deactivated by setting their Active flag to "N", while contacts and devices are removed
 * outright. The tree-view queries filter active rows, and can narrow them to areas a given user
 * may see or areas that have draft prioritizations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Area;
using JALNETRA.Domain.Entities;
using JALNETRA.Common;
using System.Linq.Expressions;

namespace JALNETRA.Services
{
    public class AreaService : IAreaService
    {
        /// <summary>
        /// Set once in a constructor and never reassigned; writes from every repository reach the
        /// store only because they share the factory behind the unit of work.
        /// </summary>
        private readonly IAreaRepository _areaRepository;
        private readonly IAreaContactRepository _areaContactRepository;
        private readonly IAreaContactDeviceRepository _areaContactDeviceRepository;
        private readonly IContactTypeRepository _contactTypeRepository;
        private readonly IUnitOfWork _unitOfWork;


        /// <summary>
        /// Only the area repository and the unit of work are supplied here; the other repositories
        /// are built on the unit of work's factory, so Save commits what they change.
        /// </summary>
        public AreaService(IUnitOfWork unitOfWork, IAreaRepository areaRepository)
        {
            _unitOfWork = unitOfWork;
            _areaRepository = areaRepository;
            IDatabaseFactory factory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _contactTypeRepository = new ContactTypeRepository(factory);
            _areaContactRepository = new AreaContactRepository(factory);
            _areaContactDeviceRepository = new AreaContactDeviceRepository(factory);
        }

        /// <summary>
        /// Creates one DatabaseFactory and hands that same instance to the unit of work and to all
        /// four repositories, so a single Commit covers changes made through any of them.
        /// </summary>
        public AreaService()
        {
            var factory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(factory);
            _areaRepository = new AreaRepository(factory);
            _areaContactRepository = new AreaContactRepository(factory);
            _areaContactDeviceRepository = new AreaContactDeviceRepository(factory);
            _contactTypeRepository = new ContactTypeRepository(factory);
        }

        /// <summary>
        /// Returns every area, inactive ones included, as a deferred projection; each enumeration
        /// by the caller runs the read again.
        /// </summary>
        public IEnumerable<DTOArea> GetAll()
        {
            var query = _areaRepository.GetAll()
                .Select(x => new DTOArea
                {
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    ExternalId = x.ExternalId,
                    Id = x.Id,
                    Name = x.Name,
                    ParentId = x.ParentId,
                    AverageCostPerHour = x.AverageCostPerHour
                });

            return query;

        }

        public IEnumerable<DTOArea> GetAllActive()
        {
            // Active is a "Y"/"N" string flag, so areas that Delete has set to "N" drop out here
            // but still appear in GetAll.
            var query = _areaRepository.GetMany(g => g.Active == "Y")
                .Select(x => new DTOArea
                {
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    ExternalId = x.ExternalId,
                    Id = x.Id,
                    Name = x.Name,
                    ParentId = x.ParentId,
                    AverageCostPerHour = x.AverageCostPerHour
                });

            return query;
        }

        public IEnumerable<DTOAreaTreeView> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null term becomes empty, which takes the unfiltered branch below; otherwise the
            // term is lowercased so the Contains checks match regardless of case.
            term = (term ?? string.Empty).ToLower();

            // A row matches when any of Active, Name or AreaContact contains the term, e.g. "fin"
            // matches the name "Finance"; the term "y" also matches every active row, because its
            // Active value "Y" lowercases to "y".
            var query = (string.IsNullOrEmpty(term)
                ? _areaRepository.GetAreaTreeView()
                : _areaRepository.GetAreaTreeView().Where(x =>
                        x.Active.ToLower().Contains(term) ||
                        x.Name.ToLower().Contains(term) ||
                        x.AreaContact.ToLower().Contains(term)))
                .Select(x => new DTOAreaTreeView
                {
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    Id = x.Id,
                    Name = x.Name,
                    HierachizedName = x.HierachizedName,
                    Level = x.Level,
                    ParentId = x.ParentId,
                    Thread = x.Thread,
                    AreaContact = x.AreaContact,
                    AreaSystem = x.AreaSystem,
                    IsGroupHeader = x.IsGroupHeader
                });

            return query;
        }

        public DTOArea Get(int id)
        {
            // Loads the entity by key and copies its fields one by one into a new DTO.
            var x = _areaRepository.GetById(id);

            return new DTOArea
            {
                Active = x.Active,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                ExternalId = x.ExternalId,
                Id = x.Id,
                Name = x.Name,
                ParentId = x.ParentId,
                AverageCostPerHour = x.AverageCostPerHour
            };
        }

        public int Add(DTOArea dtoArea)
        {
            // Every field comes from the DTO, Id included, so the caller decides what the entity
            // carries before it is added.
            var area = new Area
            {
                ParentId = dtoArea.ParentId,
                Name = dtoArea.Name,
                Active = dtoArea.Active,
                CreatedAt = dtoArea.CreatedAt,
                CreatedBy = dtoArea.CreatedBy,
                Description = dtoArea.Description,
                DisabledAt = dtoArea.DisabledAt,
                DisabledBy = dtoArea.DisabledBy,
                ExternalId = dtoArea.ExternalId,
                Id = dtoArea.Id,
                AverageCostPerHour = dtoArea.AverageCostPerHour
            };

            _areaRepository.Add(area);
            Save();

            // Id is read only after Save, so the caller gets whatever value the entity holds once
            // the commit has run.
            return area.Id;
        }

        /// <summary>
        /// Soft delete: the row stays in the store and is only marked inactive, with the login and
        /// time recorded.
        /// </summary>
        public void Delete(int id, string systemUserLogin)
        {
            var area = _areaRepository.GetById(id);

            area.Active = "N";
            area.DisabledBy = systemUserLogin;
            // DateTime.Now is local server time, not UTC.
            area.DisabledAt = DateTime.Now;

            _areaRepository.Update(area);
            Save();
        }

        /// <summary>
        /// The entity is rebuilt entirely from the DTO rather than loaded first, so every column,
        /// CreatedAt and CreatedBy included, is overwritten; the caller must send a fully populated
        /// DTO or the omitted values are written as defaults.
        /// </summary>
        public int Edit(DTOArea dtoArea)
        {

            var area = new Area
            {
                ParentId = dtoArea.ParentId,
                Name = dtoArea.Name,
                Active = dtoArea.Active,
                CreatedAt = dtoArea.CreatedAt,
                CreatedBy = dtoArea.CreatedBy,
                Description = dtoArea.Description,
                DisabledAt = dtoArea.DisabledAt,
                DisabledBy = dtoArea.DisabledBy,
                ExternalId = dtoArea.ExternalId,
                Id = dtoArea.Id,
                AverageCostPerHour = dtoArea.AverageCostPerHour
            };

            _areaRepository.Update(area);
            Save();

            return area.Id;
        }

        /// <summary>
        /// Commits everything pending in the unit of work; each mutating method here calls it, so
        /// every change is committed as soon as it is made.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }


        public IEnumerable<DTOAreaTreeView> GetAllTreeView()
        {

            // Unlike the other tree-view reads, this one leaves the created and disabled audit
            // fields out, so they keep their defaults in the returned DTOs.
            var query = _areaRepository.GetAreaTreeView().Select(x => new DTOAreaTreeView
            {
                Active = x.Active,
                Id = x.Id,
                Name = x.Name,
                HierachizedName = x.HierachizedName,
                Level = x.Level,
                ParentId = x.ParentId,
                Thread = x.Thread,
                AreaContact = x.AreaContact,
                AreaSystem = x.AreaSystem,
                IsGroupHeader = x.IsGroupHeader
            });

            return query;

        }


        public IEnumerable<DTOAreaTreeView> GetAllTreeViewActive()
        {

            // Same projection as GetByTerm with no term, limited to rows whose Active flag is "Y".
            var query = _areaRepository.GetAreaTreeView().Where(g => g.Active == "Y").Select(x => new DTOAreaTreeView
            {
                Active = x.Active,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Id =x.Id,
                Name = x.Name,
                HierachizedName = x.HierachizedName,
                Level = x.Level,
                ParentId = x.ParentId,
                Thread = x.Thread,
                AreaContact = x.AreaContact,
                AreaSystem = x.AreaSystem,
                IsGroupHeader = x.IsGroupHeader
            });

            return query;

        }

        /// <summary>
        /// Runs in two steps: it first collects the ids of areas the user can reach, then keeps the
        /// active tree rows whose id is in that set.
        /// </summary>
        public IEnumerable<DTOAreaTreeView> GetAllTreeViewActiveByUser(string user)
        {
            var query = _areaRepository.GetAreaTreeView().Where(g => g.Active == "Y");
            // An area qualifies when any of its system groups has a profile linked to a system
            // user whose Id equals user; ToArray runs this query at once, so later filtering works
            // against a fixed id list.
            var listAreasByUser = _areaRepository.GetAll().Where(x => x.SystemGroup.Any(t => t.SystemProfile.Any(s => s.SystemUser_SystemUserId.Any(m => m.Id == user)))).Select(x => x.Id).ToArray();

            // Tree ids are nullable and GetValueOrDefault turns null into 0, so a row with no id
            // is kept only if 0 is in the list; e.g. a user whose groups grant areas 3 and 7 gets
            // exactly the active rows with Id 3 or 7.
            return query.Where(x => listAreasByUser.Contains(x.Id.GetValueOrDefault())).Select(x => new DTOAreaTreeView
            {
                Active = x.Active,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                Name = x.Name,
                HierachizedName = x.HierachizedName,
                Level = x.Level,
                ParentId = x.ParentId,
                Thread = x.Thread,
                AreaContact = x.AreaContact,
                AreaSystem = x.AreaSystem,
                IsGroupHeader = x.IsGroupHeader
            });

        }
        /// <summary>
        /// Like GetAllTreeViewActiveByUser, but a row must also belong to an area that has at least
        /// one prioritization in the draft meeting status.
        /// </summary>
        public IEnumerable<DTOAreaTreeView> GetAllTreeViewActiveHavingDraftByUser(string user)
        {
            var query = _areaRepository.GetAreaTreeView().Where(g => g.Active == "Y");
                int draft = 1;

                //Busca as áreas permitidas para o usuário
                var listAreasByUser = _areaRepository.GetAll().Where(x => x.SystemGroup
                                                   .Any(t => t.SystemProfile.Any(s => s.SystemUser_SystemUserId
                                                   .Any(m => m.Id == user)))).Select(x => x.Id)
                                                                             .ToArray();

                // Collects areas owning any prioritization whose MeetingStatusId equals draft (1);
                // like the user list, it is materialized immediately.
                var listAreasHavingDraftDemand = _areaRepository.GetAll().Where(t => t.Prioritization
                                                    .Any(p => p.MeetingStatusId == draft)).Select(x => x.Id)
                                                                                          .ToArray();
               

                // The two Where calls intersect the sets, e.g. user areas {3,7} and draft areas
                // {7,9} leave only the row with Id 7.
                return query.Where(x => listAreasByUser.Contains(x.Id.GetValueOrDefault()))
                                    .Where(x => listAreasHavingDraftDemand.Contains(x.Id.GetValueOrDefault()))
                                            .Select(x => new DTOAreaTreeView
                            {
                                Active = x.Active,
                                CreatedAt = x.CreatedAt,
                                CreatedBy = x.CreatedBy,
                                DisabledAt = x.DisabledAt,
                                DisabledBy = x.DisabledBy,
                                Id = x.Id,
                                Name = x.Name,
                                HierachizedName = x.HierachizedName,
                                Level = x.Level,
                                ParentId = x.ParentId,
                                Thread = x.Thread,
                                AreaContact = x.AreaContact,
                                AreaSystem = x.AreaSystem,
                                IsGroupHeader = x.IsGroupHeader});
        }

        /// <summary>
        /// Unlike GetByTerm, the term is not lowercased here; it is tested against Active,
        /// JobFunction, Name and the text of CreatedAt, so a date fragment can match as well.
        /// </summary>
        public IEnumerable<DTOAreaContact> GetContactByTerm(string term, string sortBy, bool sortDirection)
        {


            var query = (string.IsNullOrEmpty(term)
                ? _areaContactRepository.GetAll()
                : _areaContactRepository.GetMany(x => x.Active.Contains(term) || x.JobFunction.Contains(term) || x.Name.Contains(term) || x.CreatedAt.ToString().Contains(term)))
                .Select(x => new DTOAreaContact
                {
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    AreaId = x.AreaId,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    Id = x.Id,
                    Name = x.Name,
                    JobFunction = x.JobFunction
                });

            // An empty sortBy keeps the repository's order; otherwise sorting goes through the
            // OrderBy extension, which takes a property name and a direction flag.
            if (!string.IsNullOrEmpty(sortBy))
            {
                return query.OrderBy(sortBy, sortDirection);
            }
            return query;

        }


        public IEnumerable<DTOAreaContact> GetContactByAreaId(int areaId, string sortBy, bool sortDirection)
        {
            // Each contact also gets a readable summary of its devices built by
            // GetAreaContactDevices, which reads ContactType.Name for every device of the contact.
            var query = _areaContactRepository.GetMany(x => x.AreaId == areaId)
                .Select(x => new DTOAreaContact
                {
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    AreaId = x.AreaId,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    Id = x.Id,
                    Name = x.Name,
                    JobFunction = x.JobFunction,
                    AreaContactDevices = GetAreaContactDevices(x.AreaContactDevice)
                });

            if (!string.IsNullOrEmpty(sortBy))
            {
                return query.OrderBy(sortBy, sortDirection);
            }

            return query;
        }

        /// <summary>
        /// Returns a single contact without the device summary that GetContactByAreaId fills in.
        /// </summary>
        public DTOAreaContact GetContact(int id)
        {
            AreaContact x = _areaContactRepository.GetById(id);

            return new DTOAreaContact
            {
                Active = x.Active,
                AreaId = x.AreaId,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                JobFunction = x.JobFunction,
                Name = x.Name

            };

        }

        /// <summary>
        /// The mapping mirrors EditContact; the returned Id is read after the commit, as in Add.
        /// </summary>
        public int AddContact(DTOAreaContact contact)
        {
            var areaContact = new AreaContact
            {
                Name = contact.Name,
                JobFunction = contact.JobFunction,
                Id = contact.Id,
                Active = contact.Active,
                AreaId = contact.AreaId,
                CreatedAt = contact.CreatedAt,
                CreatedBy = contact.CreatedBy,
                DisabledAt = contact.DisabledAt,
                DisabledBy = contact.DisabledBy
            };

            _areaContactRepository.Add(areaContact);
            Save();

            return areaContact.Id;
        }

        /// <summary>
        /// Hard delete, unlike the flag-based Delete for areas: the contact row itself is removed.
        /// </summary>
        public void DeleteContact(int id)
        {
            AreaContact areaContact = _areaContactRepository.GetById(id);

            _areaContactRepository.Delete(areaContact);

            Save();
        }

        
        /// <summary>
        /// Rebuilt from the DTO without loading first, so all columns are overwritten with whatever
        /// the caller supplies.
        /// </summary>
        public int EditContact(DTOAreaContact contact)
        {
            var areaContact = new AreaContact
            {
                Name = contact.Name,
                JobFunction = contact.JobFunction,
                Id = contact.Id,
                Active = contact.Active,
                AreaId = contact.AreaId,
                CreatedAt = contact.CreatedAt,
                CreatedBy = contact.CreatedBy,
                DisabledAt = contact.DisabledAt,
                DisabledBy = contact.DisabledBy
            };

            _areaContactRepository.Update(areaContact);
            Save();

            return areaContact.Id;

        }

        /// <summary>
        /// Returns the contact-type lookup list; its Id values are the ones stored in each device's
        /// ContactTypeId.
        /// </summary>
        public IEnumerable<DTOAreaContactType> GetContactTypes()
        {
            var query = _contactTypeRepository.GetAll()
                .Select(x => new DTOAreaContactType
                {
                    Description = x.Description,
                    Id = x.Id,
                    Name = x.Name
                });

            return query;
        }

        /// <summary>
        /// The parameter is matched against AreaContactId, so this returns the devices of one
        /// contact, optionally sorted like the other contact queries.
        /// </summary>
        public IEnumerable<DTOAreaContactDevice> GetContactDeviceByAreaId(int areaContactId, string sortBy, bool sortDirection)
        {
            var query = _areaContactDeviceRepository.GetMany(x => x.AreaContactId == areaContactId)
                .Select(x => new DTOAreaContactDevice
                {
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    AreaContactId = x.AreaContactId,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    Id = x.Id,
                    ContactTypeId = x.ContactTypeId,
                    Value = x.Value
                });

            if (!string.IsNullOrEmpty(sortBy))
            {
                return query.OrderBy(sortBy, sortDirection);
            }

            return query;
        }

        /// <summary>
        /// Loads one device by key and copies it into a DTO; the contact type is returned as its id
        /// only.
        /// </summary>
        public DTOAreaContactDevice GetContactDevice(int id)
        {
            AreaContactDevice x = _areaContactDeviceRepository.GetById(id);

            return new DTOAreaContactDevice
            {
                Active = x.Active,
                AreaContactId = x.AreaContactId,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                Value = x.Value,
                ContactTypeId = x.ContactTypeId
            };
        }

        /// <summary>
        /// Unlike Add and AddContact, nothing is returned, so the caller cannot get the new
        /// device's Id from this call.
        /// </summary>
        public void AddContactDevice(DTOAreaContactDevice device)
        {
            var areaDevice = new AreaContactDevice
            {
                Id = device.Id,
                Active = device.Active,
                AreaContactId = device.AreaContactId,
                ContactTypeId = device.ContactTypeId,
                Value = device.Value,
                CreatedAt = device.CreatedAt,
                CreatedBy = device.CreatedBy,
                DisabledAt = device.DisabledAt,
                DisabledBy = device.DisabledBy
            };

            _areaContactDeviceRepository.Add(areaDevice);
            Save();
        }

        /// <summary>
        /// Hard delete of a single device row, committed at once.
        /// </summary>
        public void DeleteContactDevice(int id)
        {
            AreaContactDevice contact = _areaContactDeviceRepository.GetById(id);

            _areaContactDeviceRepository.Delete(contact);

            Save();
        }

        /// <summary>
        /// Rebuilt from the DTO without loading first, so every column, the audit fields included,
        /// is overwritten.
        /// </summary>
        public void EditContactDevice(DTOAreaContactDevice device)
        {
            var areaDevice = new AreaContactDevice
            {
                Id = device.Id,
                Active = device.Active,
                AreaContactId = device.AreaContactId,
                Value = device.Value,
                ContactTypeId = device.ContactTypeId,
                CreatedAt = device.CreatedAt,
                CreatedBy = device.CreatedBy,
                DisabledAt = device.DisabledAt,
                DisabledBy = device.DisabledBy
            };

            _areaContactDeviceRepository.Update(areaDevice);
            Save();
        }

        /// <summary>
        /// Joins the contacts with no separator between them, each as "Name -
        /// JobFunction(devices)", e.g. "Ops - Lead(Phone: 123)Desk - Clerk()"; an empty input
        /// yields an empty string.
        /// </summary>
        private string GetAreaContacts(IEnumerable<AreaContact> areaContacts)
        {
            StringBuilder result = new StringBuilder();
            foreach (var contact in areaContacts)
            {
                result.Append(string.Format("{0} - {1}", contact.Name, contact.JobFunction));
                result.Append(string.Format("({0})", GetAreaContactDevices(contact.AreaContactDevice)));
            }
            return result.ToString();
        }

        /// <summary>
        /// Formats devices as "Type: value" joined by ";", e.g. "Phone: 123;Mobile: 456".
        /// </summary>
        private string GetAreaContactDevices(IEnumerable<AreaContactDevice> areaContactDevices)
        {
            StringBuilder result = new StringBuilder();
            foreach (var device in areaContactDevices)
            {
                // The separator goes in only when something has already been written, so no
                // separator leads or trails, and an empty input gives an empty string.
                if (result.Length > 0)
                {
                    result.Append(";");
                }
                result.Append(string.Format("{0}: {1}", device.ContactType.Name, device.Value));
            }
            return result.ToString();
        }
    }
}
