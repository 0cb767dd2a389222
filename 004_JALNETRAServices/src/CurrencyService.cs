/*
 * Serves currency records over WCF, creating one instance per call, by reading and writing them
 * through a currency repository and committing through a unit of work. Reads query the repository,
 * sort, and map entities to DTOs with AutoMapper. Writes map or load an entity, pass it to the
 * repository, then call Save to commit. The parameterless constructor builds the unit of work and
 * the repository over one shared database factory.
 */
using AutoMapper;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Currency;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;

namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class CurrencyService : ICurrencyService
    {
        private readonly ICurrencyRepository _CurrencyRepository;
        private readonly IUnitOfWork _unitOfWork;

        public CurrencyService(IUnitOfWork unitOfWork, ICurrencyRepository CurrencyRepository)
        {
            this._unitOfWork = unitOfWork;
            this._CurrencyRepository = CurrencyRepository;
        }
        public CurrencyService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(databaseFactory);
            this._CurrencyRepository = new CurrencyRepository(databaseFactory);

        }

        public IEnumerable<DTOCurrency> GetAll()
        {
            // Descending order on the Active string puts "Y" rows before "N" rows, and titles sort
            // ascending within each group.
            return Mapper.Map<IEnumerable<DTOCurrency>>(_CurrencyRepository.GetAll()
                .OrderByDescending(g => g.Active).ThenBy(t => t.Title));

        } 
        public IEnumerable<DTOCurrency> GetAllActive()
        {
            // Only "Y" rows pass the filter, so the Active ordering ties on every row and the
            // result is in title order.
            return Mapper.Map<IEnumerable<DTOCurrency>>(_CurrencyRepository.GetMany(g=> g.Active =="Y")
                .OrderByDescending(g => g.Active).ThenBy(t => t.Title));

        }
        public IEnumerable<DTOCurrency> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns every record; otherwise a record matches when its Title
            // or Description contains the term.
            var lists = Mapper.Map<IEnumerable<DTOCurrency>>(string.IsNullOrEmpty(term) ? _CurrencyRepository.GetAll() : _CurrencyRepository.GetMany(x => x.Title.Contains(term) || x.Description.Contains(term)));
            // Any non-empty sortBy is sorted in memory on the mapped DTOs by the OrderBy(string,
            // bool) extension, and an empty string keeps the default active-then-title order.
            if (sortBy != "")
            {
                return lists.OrderBy(sortBy, sortDirection);
            }
            return lists.OrderByDescending(g => g.Active).ThenBy(t => t.Title);
        }

        public DTOCurrency Get(int id)
        {
            return Mapper.Map<DTOCurrency>(_CurrencyRepository.GetById(id));
        }
        public DTOCurrency GetByAcronym(string acronym)
        {
            // If several currencies share the acronym, only the first is returned, and no match
            // returns null without mapping.
            Currency Currency = _CurrencyRepository.GetMany(x => x.Acronym == acronym).FirstOrDefault();
            if (Currency == null)
            {
                return null;
            }
            else
            {
                return Mapper.Map<DTOCurrency>(Currency);
            }
        }
        public void Add(DTOCurrency dtoCurrency)
        {
            Currency Currency = new Currency();
            Currency = Mapper.Map<Currency>(dtoCurrency);
            _CurrencyRepository.Add(Currency);
            Save();
        }

        public void Delete(int id, string user)
        {
            // This is a soft delete: the row stays, marked inactive with the user and the current
            // local time.
            Currency Currency = _CurrencyRepository.GetById(id);

            Currency.Active = "N";
            Currency.DisabledBy = user;
            Currency.DsabledAt = DateTime.Now;
            _CurrencyRepository.Update(Currency);
            Save();
        }

        public void Edit(DTOCurrency dtoCurrency)
        {
            Currency Currency = new Currency();
            Currency = Mapper.Map<Currency>(dtoCurrency);
            // The entity passed to Update is built entirely from the DTO rather than loaded from
            // the repository.
            _CurrencyRepository.Update(Currency);
            Save();
        }

        public void Save()
        {
            // Add, Delete and Edit each end with this single commit.
            _unitOfWork.Commit();
        }

    }
}
