/*
 * Maps supplier, supplier contact, contact device and contact type entities to DTOs and back
 * through repositories, and commits through a unit of work. Read methods project entities into
 * DTOs; GetByTerm also flattens each supplier's contacts and their devices into one text, built by
 * the private helpers, so a single search term can match them. Write methods build an entity from
 * the DTO, hand it to a repository and then call Save at once, so each call commits on its own.
 * Add can create a master contract in a second commit after the supplier exists. Deleting a
 * supplier only flags it and its contacts inactive, while contacts and devices are removed through
 * the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Transactions;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.DataTransfer.Supplier;
using JALNETRA.Data;
namespace JALNETRA.Services
{
    /// <summary>
    /// Each public write method calls Save itself, so a caller gets a committed change without
    /// committing separately.
    /// </summary>
    public class SupplierService : ISupplierService
    {
        private readonly ISupplierRepository _SupplierRepository;
        private readonly ISupplierContactRepository _SupplierContactRepository;
        private readonly ISupplierContactDeviceRepository _SupplierContactDeviceRepository;
        private readonly IContactTypeRepository _contactTypeRepository;
        private readonly IContractRepository _contractRepository;
        /// <summary>
        /// Commits happen only through this unit of work, in Save; the repositories never commit on
        /// their own here.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Only the unit of work and supplier repository are supplied here; the other repositories
        /// are built on the unit of work's factory, so Save commits what they change.
        /// </summary>
        public SupplierService(IUnitOfWork unitOfWork, ISupplierRepository SupplierRepository)
        {
            _unitOfWork = unitOfWork;
            _SupplierRepository = SupplierRepository;
            // The repositories created below must sit on this same factory, or their changes would
            // not be covered by _unitOfWork.Commit().
            IDatabaseFactory factory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _contactTypeRepository = new ContactTypeRepository(factory);
            _SupplierContactRepository = new SupplierContactRepository(factory);
            _contractRepository = new ContractRepository(factory);
            _SupplierContactDeviceRepository = new SupplierContactDeviceRepository(factory);
        }

        /// <summary>
        /// Creates its own factory and unit of work and puts every repository on that one factory,
        /// for callers that do not inject anything.
        /// </summary>
        public SupplierService()
        {
            IDatabaseFactory factory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(factory);
            _SupplierRepository = new SupplierRepository(factory);
            _SupplierContactRepository = new SupplierContactRepository(factory);
            _contactTypeRepository = new ContactTypeRepository(factory);
            _contractRepository = new ContractRepository(factory);
            _SupplierContactDeviceRepository = new SupplierContactDeviceRepository(factory);
        }

        /// <summary>
        /// Active is sorted descending, and "Y" sorts after "N", so active suppliers come first,
        /// each block ordered by Name.
        /// </summary>
        public IEnumerable<DTOSupplier> GetAll()
        {
            return _SupplierRepository.GetAll().Select(x => new DTOSupplier()
            {
                TaxId = x.TaxId,
                LocationId = x.LocationId,
                OriginTaxId = x.OriginTaxId,
                Name = x.Name,
                FantasyName = x.FantasyName,
                Address = x.Address,
                ZipCode = x.ZipCode,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt
            }).OrderByDescending(a=>a.Active).ThenBy(o=>o.Name);
        }

        public IEnumerable<DTOSupplier> GetAllActives()
        {
            // Gives the one-letter string "Y" to compare with Active; Delete writes "N" for
            // disabled suppliers.
            string active = 'Y'.ToString();

            // Only rows whose Active equals "Y" pass, so every row has the same Active value and
            // the order comes from Name alone.
            return _SupplierRepository.GetMany(x=>x.Active == active).Select(x => new DTOSupplier()
            {
                TaxId = x.TaxId,
                LocationId = x.LocationId,
                OriginTaxId = x.OriginTaxId,
                Name = x.Name,
                FantasyName = x.FantasyName,
                Address = x.Address,
                ZipCode = x.ZipCode,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt
            }).OrderByDescending(a=>a.Active).ThenBy(o=>o.Name);
        }

        public IEnumerable<DTOSupplier> GetByTerm(String term, string sortBy, bool sortDirection)
        {
            // Unlike GetAll, this projection fills LocationName from the Location navigation and
            // SupplierContact with the contact text from GetSupplierContacts, so the term search
            // below can look inside contacts and devices.
            var query = _SupplierRepository.GetAll().Select(x => new DTOSupplier()
            {
                TaxId = x.TaxId,
                LocationId = x.LocationId,
                LocationName = x.Location.Name,
                OriginTaxId = x.OriginTaxId,
                Name = x.Name,
                FantasyName = x.FantasyName,
                Address = x.Address,
                ZipCode = x.ZipCode,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                SupplierContact = GetSupplierContacts(x.SupplierContact)
            });

            if (!String.IsNullOrEmpty(term))
            {
                // The term and each field are lowered, so matching ignores case; Address and
                // ZipCode are optional.
                term = term.ToLower();
                // A supplier is kept when any one field contains the term; for example, term "Y"
                // becomes "y" and matches every active supplier through Active "Y".
                query = query.Where(x =>
                    x.Name.ToLower().Contains(term)
                    || x.TaxId.ToLower().Contains(term)
                    || x.SupplierContact.ToLower().Contains(term)
                    || x.Address != null && x.Address.ToLower().Contains(term)
                    || x.ZipCode != null && x.ZipCode.ToLower().Contains(term)
                    || x.LocationName.ToLower().Contains(term)
                    || x.Active.ToLower().Contains(term)
                   );
            }
            // Any sortBy other than the empty string is passed to the OrderBy(string, bool)
            // extension; the empty string gives the same active-first, then Name order as GetAll.
            if(sortBy != "")
                return query.OrderBy(sortBy, sortDirection);
            else
                return query.OrderByDescending(a => a.Active).ThenBy(o => o.Name);
        }

        /// <summary>
        /// Returns null when no supplier has this id; otherwise it returns the supplier with
        /// LocationName filled but no contact text, unlike GetByTerm.
        /// </summary>
        public DTOSupplier Get(string id)
        {
            var obj = _SupplierRepository.GetById(id);

            if (obj == null)
                return null;
            else
            {
                var supplier = new DTOSupplier()
                {
                    TaxId = obj.TaxId,
                    LocationId = obj.LocationId,
                    LocationName = obj.Location.Name,
                    OriginTaxId = obj.OriginTaxId,
                    Name = obj.Name,
                    FantasyName = obj.FantasyName,
                    Address = obj.Address,
                    ZipCode = obj.ZipCode,
                    Active = obj.Active,
                    CreatedBy = obj.CreatedBy,
                    CreatedAt = obj.CreatedAt,
                    DisabledBy = obj.DisabledBy,
                    DisabledAt = obj.DisabledAt
                };
                return supplier;
            }
        }

        /// <summary>
        /// The supplier is saved before the contract check, so when hiredContract is true there are
        /// two separate commits, one for the supplier and one for the contract.
        /// </summary>
        public string Add(DTOSupplier x, Boolean hiredContract)
        {
            var newSupplier = new Supplier()
                {
                    TaxId = x.TaxId,
                    LocationId = x.LocationId,
                    OriginTaxId = x.OriginTaxId,
                    Name = x.Name,
                    FantasyName = x.FantasyName,
                    Address = x.Address,
                    ZipCode = x.ZipCode,
                    Active = x.Active,
                    CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt,
                    DisabledBy = x.DisabledBy,
                    DisabledAt = x.DisabledAt
                };

            _SupplierRepository.Add(newSupplier);
            Save();

            if (hiredContract == true)
            {
                // Any() only asks whether some contract already names this TaxId; when one does,
                // no second master contract is added.
                var contract = _contractRepository.GetMany(c => c.SupplierTaxId == newSupplier.TaxId).Any();
                if(!contract)
                    AddContractToSupplier(newSupplier);
            }

            // TaxId comes from the DTO and acts as the supplier's key, so the value returned is
            // the one the caller sent.
            return newSupplier.TaxId;
        }

        /// <summary>
        /// A soft delete: the supplier stays stored with Active "N" and DisabledBy/DisabledAt set,
        /// so reads such as GetAll still return it, after the active ones.
        /// </summary>
        public string Delete(string id, string systemUserLogin)
        {
            var supplier = _SupplierRepository.GetById(id);
            supplier.Active = "N";
            supplier.DisabledBy = systemUserLogin;
            supplier.DisabledAt = DateTime.Now;

            // Each contact is flagged the same way, each reading DateTime.Now again; the devices
            // under those contacts are not changed.
            foreach (var contact in supplier.SupplierContact)
            {
                contact.Active = "N";
                contact.DisabledBy = systemUserLogin;
                contact.DisabledAt = DateTime.Now;
            }

            _SupplierRepository.Update(supplier);
            // One Save runs after the supplier and all its contacts have been flagged.
            Save();
            return supplier.TaxId;
        }

        /// <summary>
        /// The entity is rebuilt only from the DTO, so the caller must send back every field,
        /// CreatedBy and CreatedAt included, because nothing is read from the stored supplier
        /// first.
        /// </summary>
        public string Edit(DTOSupplier x)
        {
            var supplier = new Supplier()
                {
                    TaxId = x.TaxId,
                    LocationId = x.LocationId,
                    OriginTaxId = x.OriginTaxId,
                    Name = x.Name,
                    FantasyName = x.FantasyName,
                    Address = x.Address,
                    ZipCode = x.ZipCode,
                    Active = x.Active,
                    CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt,
                    DisabledBy = x.DisabledBy,
                    DisabledAt = x.DisabledAt
                };

            _SupplierRepository.Update(supplier);
            Save();
            return supplier.TaxId;
        }

        /// <summary>
        /// Public, so a caller can commit too, though every write method in this class already
        /// calls it.
        /// </summary>
        public void Save()
        {
            this._unitOfWork.Commit();
        }

        public IEnumerable<DTOSupplierContact> GetContactBySupplierId(String supplierId, string sortBy, bool sortDirection)
        {
            // Each contact carries its devices as one text from GetSupplierContactDevices, in the
            // form "type: value | " per device.
            var query = _SupplierContactRepository.GetMany(x => x.SupplierTaxId == supplierId).Select(x => new DTOSupplierContact()
            {
                Active = x.Active,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                SupplierTaxId = x.SupplierTaxId,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                Name = x.Name,
                JobFunction = x.JobFunction,
                SupplierContactDevices = GetSupplierContactDevices(x.SupplierContactDevice)
            });
            // Unlike GetByTerm, there is no default order: a null or empty sortBy returns the rows
            // unsorted.
            if (!string.IsNullOrEmpty(sortBy))
            {
                return query.OrderBy(sortBy, sortDirection);
            }
            return query;
        }

        /// <summary>
        /// Devices are not filled here, unlike GetContactBySupplierId.
        /// </summary>
        public DTOSupplierContact GetContact(int id)
        {
            var obj = _SupplierContactRepository.GetById(id);
            var Supplier = new DTOSupplierContact()
                {
                    Active = obj.Active,
                    SupplierTaxId = obj.SupplierTaxId,
                    CreatedAt = obj.CreatedAt,
                    CreatedBy = obj.CreatedBy,
                    DisabledAt = obj.DisabledAt,
                    DisabledBy = obj.DisabledBy,
                    Id = obj.Id,
                    JobFunction = obj.JobFunction,
                    Name = obj.Name
                };
            return Supplier;
        }

        public int AddContact(DTOSupplierContact contact)
        {
            var newContact = new SupplierContact()
            {
                Name = contact.Name,
                JobFunction = contact.JobFunction,
                Id = contact.Id,
                Active = contact.Active,
                SupplierTaxId = contact.SupplierTaxId,
                CreatedAt = contact.CreatedAt,
                CreatedBy = contact.CreatedBy,
                DisabledAt = contact.DisabledAt,
                DisabledBy = contact.DisabledBy
            };
            _SupplierContactRepository.Add(newContact);
            Save();
            // Id is read after Save, once the new contact has been committed.
            return newContact.Id;
        }

        /// <summary>
        /// Removes the contact through the repository's Delete instead of flagging it inactive, as
        /// Delete does for a supplier.
        /// </summary>
        public void DeleteContact(int id, string systemUserLogin)
        {
            var supplier = _SupplierContactRepository.GetById(id);
            _SupplierContactRepository.Delete(supplier);
            Save();
        }

        /// <summary>
        /// As in Edit, the entity is built only from the DTO, so every field, the audit fields too,
        /// must come back from the caller.
        /// </summary>
        public int EditContact(DTOSupplierContact contact)
        {
            var newContact = new SupplierContact()
            {
                Name = contact.Name,
                JobFunction = contact.JobFunction,
                Id = contact.Id,
                Active = contact.Active,
                SupplierTaxId = contact.SupplierTaxId,
                CreatedAt = contact.CreatedAt,
                CreatedBy = contact.CreatedBy,
                DisabledAt = contact.DisabledAt,
                DisabledBy = contact.DisabledBy
            };
            _SupplierContactRepository.Update(newContact);
            Save();
            return newContact.Id;
        }

        /// <summary>
        /// The filter is on SupplierContactId, so the argument is a contact's Id, not a supplier
        /// TaxId.
        /// </summary>
        public IEnumerable<DTOSupplierContactDevice> GetContactDeviceBySupplierId(int supplierContactId, string sortBy, bool sortDirection)
        {
            var query = _SupplierContactDeviceRepository.GetMany(x => x.SupplierContactId == supplierContactId).Select(x => new DTOSupplierContactDevice()
            {
                Active = x.Active,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                SupplierContactId = x.SupplierContactId,
                Value = x.Value,
                ContactTypeId = x.ContactTypeId
            });
            // A null or empty sortBy returns the devices unsorted.
            if (!string.IsNullOrEmpty(sortBy))
            {
                return query.OrderBy(sortBy, sortDirection);
            }
            return query;
        }

        public DTOSupplierContactDevice GetContactDevice(int id)
        {
            var obj = _SupplierContactDeviceRepository.GetById(id);
            var contact = new DTOSupplierContactDevice()
                {
                    Active = obj.Active,
                    CreatedAt = obj.CreatedAt,
                    CreatedBy = obj.CreatedBy,
                    DisabledAt = obj.DisabledAt,
                    DisabledBy = obj.DisabledBy,
                    Id = obj.Id,
                    SupplierContactId = obj.SupplierContactId,
                    Value = obj.Value,
                    ContactTypeId = obj.ContactTypeId
                };
            return contact;
        }

        /// <summary>
        /// Nothing is returned, unlike AddContact; a caller that needs the new device must look it
        /// up again.
        /// </summary>
        public void AddContactDevice(DTOSupplierContactDevice device)
        {
            var c = new SupplierContactDevice()
                {
                    Id = device.Id,
                    Active = device.Active,
                    ContactTypeId = device.ContactTypeId,
                    Value = device.Value,
                    SupplierContactId = device.SupplierContactId,
                    CreatedAt = device.CreatedAt,
                    CreatedBy = device.CreatedBy,
                    DisabledAt = device.DisabledAt,
                    DisabledBy = device.DisabledBy
                };
            _SupplierContactDeviceRepository.Add(c);
            Save();
        }

        /// <summary>
        /// The device is removed through the repository, not flagged inactive.
        /// </summary>
        public void DeleteContactDevice(int id, string systemUserLogin)
        {
            var contact = _SupplierContactDeviceRepository.GetById(id);
            _SupplierContactDeviceRepository.Delete(contact);
            Save();
        }

        /// <summary>
        /// Built only from the DTO, like EditContact, so every field must be supplied.
        /// </summary>
        public void EditContactDevice(DTOSupplierContactDevice device)
        {
            var contact = new SupplierContactDevice()
            {
                Id = device.Id,
                Active = device.Active,
                ContactTypeId = device.ContactTypeId,
                SupplierContactId = device.SupplierContactId,
                CreatedAt = device.CreatedAt,
                CreatedBy = device.CreatedBy,
                DisabledAt = device.DisabledAt,
                DisabledBy = device.DisabledBy,
                Value = device.Value
            };
            _SupplierContactDeviceRepository.Update(contact);
            Save();
        }

        /// <summary>
        /// Returns every contact type with no filter on Active and no sort.
        /// </summary>
        public IEnumerable<DTOSupplierContactType> GetContactTypes()
        {
            return _contactTypeRepository.GetAll().Select(x => new DTOSupplierContactType()
            {
                Description = x.Description,
                Id = x.Id,
                Name = x.Name
            });
        }

        #region Private

        /// <summary>
        /// Joins all contacts into one string; a contact "Ann", "Buyer" with one Phone device "555"
        /// gives "Ann - Buyer (Phone: 555 | ); ", and an empty list gives "".
        /// </summary>
        private string GetSupplierContacts(IEnumerable<SupplierContact> supplierContacts)
        {
            var str = new StringBuilder();
            foreach (var item in supplierContacts)
            {
                str.Append(String.Format("{0} - {1}", item.Name, item.JobFunction));
                // The device text is built once for this check and again for the append; the
                // parentheses appear only when the contact has at least one device.
                if(GetSupplierContactDevices(item.SupplierContactDevice) != "")
                    str.Append(String.Format(" ({0})", GetSupplierContactDevices(item.SupplierContactDevice)));

                str.Append("; ");
            }
            return str.ToString();
        }

        private string GetSupplierContactDevices(IEnumerable<SupplierContactDevice> supplierContactDevices)
        {
            var str = new StringBuilder();
            foreach (var item in supplierContactDevices)
            {
                // Each device adds "type: value | ", trailing separator included, with the type
                // name read from the ContactType navigation.
                str.Append(String.Format("{0}: {1} | ", item.ContactType.Name, item.Value));
            }
            return str.ToString();
        }

        /// <summary>
        /// ContractStatusId is fixed at 1, the span runs from now to twenty years later, and Name
        /// "North" gives "Contract Master North"; Active and the audit fields are copied from the
        /// supplier.
        /// </summary>
        private void AddContractToSupplier(Supplier x)
        {
            var contract = new Contract()
            {
                SupplierTaxId = x.TaxId,
                ContractStatusId = 1,
                Name = String.Format("Contract Master {0}", x.Name),
                StartAt = DateTime.Now,
                EndsAt = DateTime.Now.AddYears(20),
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt
            };
            _contractRepository.Add(contract);
            Save();
        }
        #endregion
    }
}
