/*
 * Serves country records as a WCF service. It maps Country entities to DTOCountry objects and back
 * with AutoMapper's static Mapper, and commits each write through a unit of work. Deleting a
 * country only marks it inactive, so the row stays in the table. List reads put active rows first
 * and then sort by name, unless a sort column is given.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Activation;
using System.Linq;
using System.ServiceModel;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Repositories;
using JALNETRA.Data.Infrastructure;
using AutoMapper;
using JALNETRA.DataTransfer.Country;
using JALNETRA.Data;
using JALNETRA.Common.Log;
using JALNETRA.Services.Mappings;

namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall creates a new service instance for every call, so the repository and unit of work
    /// fields are never shared between calls, even with ConcurrencyMode.Multiple.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class CountryService : ICountryService
    {
        private readonly ICountryRepository _countryRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly LogManager _log = new LogManager();

        public CountryService(IUnitOfWork unitOfWork, ICountryRepository countryRepository)
        {
            _unitOfWork = unitOfWork;
            _countryRepository = countryRepository;
        }

        public CountryService()
        {
            IDatabaseFactory _databaseFactory;
            _databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(_databaseFactory);
            _countryRepository = new CountryRepository(_databaseFactory);

        }

        public IEnumerable<DTOCountry> GetAll()
        {
            var _model = _countryRepository.GetAll();
            // Sorts the entities before mapping them, so the mapped DTO sequence keeps the
            // active-first, then-name order.
            var _result = Mapper.Map<IEnumerable<DTOCountry>>(_model.OrderByDescending(a => a.Active).ThenBy(n => n.Name));

            return _result;
        }

        public IEnumerable<DTOCountry> GetByTerm(string term, string sortBy, Boolean sortDirection)
        {
            // A null or empty term returns all rows. The numeric Id is matched as text, so the
            // term "2" matches ids 2, 12 and 20.
            var _model = (string.IsNullOrEmpty(term)) ? _countryRepository.GetAll() : _countryRepository.GetMany(x => x.Id.ToString().Contains(term) ||
                                                                                                                       x.Name.Contains(term) ||
                                                                                                                       x.Abbreviation.Contains(term) ||
                                                                                                                       x.Active.Contains(term));

            var _result = Mapper.Map<IEnumerable<DTOCountry>>(_model);
            // Here sorting happens after mapping, on the DTOs; a non-empty sortBy replaces the
            // default order completely.
            if (sortBy != "") { return _result.OrderBy(sortBy, sortDirection); }

            return _result.OrderByDescending(a => a.Active).ThenBy(n => n.Name);
        }

        public DTOCountry Get(int id)
        {
            var _model = _countryRepository.GetById(id);
            var _result = Mapper.Map<DTOCountry>(_model);

            return _result;
        }

        public void Add(DTOCountry dtoCountry)
        {
            // The empty Country is discarded at once, because the mapper's result replaces it.
            var _entity = new Country();
            _entity = Mapper.Map<Country>(dtoCountry);

            _countryRepository.Add(_entity);
            Save();
        }

        /// <summary>
        /// Soft delete: Active becomes "N" and the disabler and time are recorded, so GetAll still
        /// returns the country, after the active ones.
        /// </summary>
        public void Delete(int id, string user)
        {
            var _entity = _countryRepository.GetById(id);

            _entity.Active = "N";
            _entity.DisabledBy = user;
            _entity.DisabledAt = DateTime.Now;

            _countryRepository.Update(_entity);

            Save();
        }

        /// <summary>
        /// The mapped entity carries only what the DTO holds, and Update writes it as the country's
        /// new state.
        /// </summary>
        public void Edit(DTOCountry dtoCountry)
        {
            var _entity = new Country();
            _entity = Mapper.Map<Country>(dtoCountry);

            _countryRepository.Update(_entity);
            Save();
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}
