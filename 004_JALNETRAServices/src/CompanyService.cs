/*
 * Exposes company records as DTOCompany objects and writes DTO changes back through a company
 * repository, with a unit of work that commits them. Reads copy each entity field by hand into a
 * DTO and, unless a sort column is given, list active companies first and then by name. Each write
 * (Add, Edit, Delete) goes to the repository and then calls Save, so every call is committed on
 * its own. Add and Edit first pass the new entity through Inactive, which sets or clears the
 * disable stamp from the Active flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Repositories;
using JALNETRA.Data.Infrastructure;
using AutoMapper;
using JALNETRA.DataTransfer.Company;
using JALNETRA.Data;

namespace JALNETRA.Services
{
    public class CompanyService : ICompanyService
    {
        private readonly ICompanyRepository _CompanyRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Lets the caller supply the unit of work and the repository; the class does not check
        /// that the two are related.
        /// </summary>
        public CompanyService(IUnitOfWork unitOfWork, ICompanyRepository CompanyRepository)
        {
            _unitOfWork = unitOfWork;
            _CompanyRepository = CompanyRepository;
        }


        /// <summary>
        /// Builds its own dependencies when none are injected, with a single DatabaseFactory handed
        /// to both the unit of work and the repository.
        /// </summary>
        public CompanyService()
        {
            IDatabaseFactory _databaseFactory;
            _databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(_databaseFactory);
            _CompanyRepository = new CompanyRepository(_databaseFactory);

        }

        public IEnumerable<DTOCompany> GetAll()
        {
            // Copies all fourteen fields. Sorting Active in descending order puts "Y" rows before
            // "N" rows, and ties are ordered by Name. The query runs only when the caller
            // enumerates the result.
            var _result = _CompanyRepository.GetAll().Select(x => new DTOCompany
            {
                TaxId = x.TaxId,
                Name = x.Name,
                Address = x.Address,
                Contact = x.Contact,
                ContractId = x.ContractId,
                LogoUrl = x.LogoUrl,
                LastAuditBy = x.LastAuditBy,
                LastAuditDate = x.LastAuditDate,
                ValidationKey = x.ValidationKey,
                Active = x.Active,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy
            }).OrderByDescending(a => a.Active).ThenBy(n => n.Name);

            return _result;
        }

        public IEnumerable<DTOCompany> GetAllActives()
        {
            // Only an exact "Y" passes the filter, so the Active sort key is the same for every
            // row and the order is by Name alone.
            var _result = _CompanyRepository.GetMany(c => c.Active == "Y").Select(x => new DTOCompany
            {
                TaxId = x.TaxId,
                Name = x.Name,
                Address = x.Address,
                Contact = x.Contact,
                ContractId = x.ContractId,
                LogoUrl = x.LogoUrl,
                LastAuditBy = x.LastAuditBy,
                LastAuditDate = x.LastAuditDate,
                ValidationKey = x.ValidationKey,
                Active = x.Active,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy
            }).OrderByDescending(a => a.Active).ThenBy(n => n.Name);

            return _result;
        }

        public IEnumerable<DTOCompany> GetByTerm(string term, string sortBy, Boolean sortDirection)
        {
            // A null or empty term returns every company. Otherwise a row matches when any of the
            // listed fields contains the term, for example "Y" matches every active row and any
            // name holding a capital Y. LastAuditDate is turned into text before the match.
            var _model = (string.IsNullOrEmpty(term)) ? _CompanyRepository.GetAll() : 
                                                        _CompanyRepository.GetMany(x => x.TaxId.Contains(term) || x.Name.Contains(term) || 
                                                                                        x.Address.Contains(term) || x.Contact.Contains(term) || 
                                                                                        x.ContractId.Contains(term) || x.LogoUrl.Contains(term) || 
                                                                                        x.LastAuditBy.Contains(term) || x.LastAuditDate.ToString().Contains(term) ||
                                                                                        x.ValidationKey.Contains(term) || x.Active.Contains(term));

            var _result = _model.Select(x => new DTOCompany
            {
                TaxId = x.TaxId,
                Name = x.Name,
                Address = x.Address,
                Contact = x.Contact,
                ContractId = x.ContractId,
                LogoUrl = x.LogoUrl,
                LastAuditBy = x.LastAuditBy,
                LastAuditDate = x.LastAuditDate,
                ValidationKey = x.ValidationKey,
                Active = x.Active,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy
            }).OrderByDescending(a => a.Active).ThenBy(n => n.Name);

            // Only the empty string keeps the default active-then-name order; any other value,
            // null included, goes to the string-keyed OrderBy with the direction flag.
            if (sortBy != "") { return _result.OrderBy(sortBy, sortDirection); }

            return _result;
        }

        /// <summary>
        /// Returns null when the tax id is not found; otherwise it returns a field-by-field copy of
        /// the entity.
        /// </summary>
        public DTOCompany Get(string id)
        {
            Company _entity = _CompanyRepository.GetById(id);
            if (_entity == null) return null;

            DTOCompany _result;
            _result = new DTOCompany
            {
                TaxId = _entity.TaxId,
                Name = _entity.Name,
                Address = _entity.Address,
                Contact = _entity.Contact,
                ContractId = _entity.ContractId,
                LogoUrl = _entity.LogoUrl,
                LastAuditBy = _entity.LastAuditBy,
                LastAuditDate = _entity.LastAuditDate,
                ValidationKey = _entity.ValidationKey,
                Active = _entity.Active,
                CreatedAt = _entity.CreatedAt,
                CreatedBy = _entity.CreatedBy,
                DisabledAt = _entity.DisabledAt,
                DisabledBy = _entity.DisabledBy
            };

            return _result;
        }

        /// <summary>
        /// Builds a new entity from every DTO field, lets Inactive stamp or clear the disable
        /// fields, then adds and commits it.
        /// </summary>
        public void Add(DTOCompany x)
        {
            Company _entity = new Company
            {
                TaxId = x.TaxId,
                Name = x.Name,
                Address = x.Address,
                Contact = x.Contact,
                ContractId = x.ContractId,
                LogoUrl = x.LogoUrl,
                LastAuditBy = x.LastAuditBy,
                LastAuditDate = x.LastAuditDate,
                ValidationKey = x.ValidationKey,
                Active = x.Active,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy
            };

            // The creator's login is used as the disabler, so a company created with Active "N" is
            // recorded as disabled by whoever created it.
            Inactive(_entity, x.CreatedBy);

            _CompanyRepository.Add(_entity);
            Save();
        }

        public void Delete(int id)
        {
            // The key is the tax id text, so the number is looked up as its text; the entity found
            // is passed to Delete without a null check, so a missing id reaches the repository as null.
            Company _entity = _CompanyRepository.GetById(id.ToString());
            _CompanyRepository.Delete(_entity);

            Save();
        }

        /// <summary>
        /// Builds a fresh entity from the DTO rather than loading the stored one, so every field is
        /// written exactly as the DTO carries it, blanks included.
        /// </summary>
        public void Edit(DTOCompany x)
        {
            Company _entity = new Company
            {
                TaxId = x.TaxId,
                Name = x.Name,
                Address = x.Address,
                Contact = x.Contact,
                ContractId = x.ContractId,
                LogoUrl = x.LogoUrl,
                LastAuditBy = x.LastAuditBy,
                LastAuditDate = x.LastAuditDate,
                ValidationKey = x.ValidationKey,
                Active = x.Active,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy
            };

            // The DTO's own DisabledBy is passed back in. With Active "N" it is stamped again with
            // the current time; with any other value the disable fields are cleared.
            Inactive(_entity, x.DisabledBy);

            _CompanyRepository.Update(_entity);
            Save();
        }

        /// <summary>
        /// Commits whatever the repository calls since the last commit have queued on the unit of
        /// work.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Clears DisabledAt and DisabledBy first, then restores them only for inactive rows.
        /// Example: Active "Y" gives DisabledAt null and DisabledBy ""; Active "N" gives DisabledAt
        /// now and DisabledBy equal to systemUserLogin. Any other value, such as "n", is treated
        /// like "Y".
        /// </summary>
        private void Inactive(Company entity, string systemUserLogin)
        {
            String _inactive = Convert.ToChar('N').ToString();
            entity.DisabledAt = null;
            entity.DisabledBy = String.Empty;

            // Assigning "N" here leaves Active unchanged, because the branch is only entered when
            // Active already equals "N".
            if (entity.Active == _inactive)
            {
                entity.Active = _inactive;

                entity.DisabledAt = DateTime.Now;
                entity.DisabledBy = systemUserLogin;
            }

        }
    }
}
