/*
 * Exposes budget items as a WCF service: each call reads or writes BudgetItem entities through a
 * repository and converts them to and from DTOBudgetItem with AutoMapper. Writes go to the
 * repository first and then to Save, which commits the unit of work. Removing an item keeps the
 * row and only marks it inactive, with who disabled it and when.
 */
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.BudgetItem;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Services.Mappings;
using AutoMapper;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class BudgetItemService : IBudgetItemService
    {
        private readonly IBudgetItemRepository _BudgetItemRepository;
        private readonly IUnitOfWork _unitOfWork;

        public BudgetItemService(IUnitOfWork unitOfWork, IBudgetItemRepository BudgetItemRepository)
        {
            _unitOfWork = unitOfWork;
            _BudgetItemRepository = BudgetItemRepository;
        }

        /// <summary>
        /// Runs when nothing is injected; the unit of work and the repository share the one
        /// DatabaseFactory built here, so Save commits through the factory the repository wrote to.
        /// </summary>
        public BudgetItemService()
        {
            var databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _BudgetItemRepository = new BudgetItemRepository(databaseFactory);
        }

        public IEnumerable<DTOBudgetItem> GetAll()
        {
            // Active holds "Y" or "N", and descending order puts "Y" first, so active items lead
            // and each group is sorted by Name.
            return Mapper.Map<IEnumerable<DTOBudgetItem>>(_BudgetItemRepository.GetAll().OrderByDescending(a => a.Active)
                                  .ThenBy(a => a.Name));
        }

        public IEnumerable<DTOBudgetItem> GetAllActive()
        {
            return Mapper.Map<IEnumerable<DTOBudgetItem>>(_BudgetItemRepository.GetMany(g => g.Active == "Y").OrderByDescending(a => a.Active)
                                  .ThenBy(a => a.Name));
        }

        public IEnumerable<DTOBudgetItem> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns every item; otherwise an item matches when the term
            // occurs in its Name or its Reason.
            var result = Mapper.Map<IEnumerable<DTOBudgetItem>>((string.IsNullOrEmpty(term) ? _BudgetItemRepository.GetAll() : _BudgetItemRepository.GetMany(x => x.Name.Contains(term) || x.Reason.Contains(term))));

            // Only the exact empty string selects the default order; any other sortBy, null
            // included, goes to the OrderBy extension with sortDirection.
            if (sortBy != "") return result.OrderBy(sortBy, sortDirection);
            else return result.OrderByDescending(x => x.Active).ThenBy(x => x.Name);
        }

        public DTOBudgetItem Get(int id)
        {
            return Mapper.Map<DTOBudgetItem>(_BudgetItemRepository.GetById(id));
        }

        public void Add(DTOBudgetItem dtoBudgetItem)
        {
            BudgetItem BudgetItem = new BudgetItem();

            BudgetItem = Mapper.Map<BudgetItem>(dtoBudgetItem);

            _BudgetItemRepository.Add(BudgetItem);
            Save();
        }

        public void Delete(int id, string user)
        {
            BudgetItem BudgetItem = _BudgetItemRepository.GetById(id);

            // The row is kept and flagged "N", stamped with the user and the local time, then
            // written by Update and Save.
            BudgetItem.Active = "N";
            BudgetItem.DisabledBy = user;
            BudgetItem.DisabledAt = DateTime.Now;
            _BudgetItemRepository.Update(BudgetItem);

            Save();
        }

        public void Edit(DTOBudgetItem dtoBudgetItem)
        {
            BudgetItem BudgetItem = new BudgetItem();

            // The entity comes wholly from the DTO, not from a stored row, so the caller must send
            // back every field it wants kept, audit fields included.
            BudgetItem = Mapper.Map<BudgetItem>(dtoBudgetItem);

            _BudgetItemRepository.Update(BudgetItem);
            Save();
        }
        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Clears the disabled stamp, then sets it again with the current time and login only when
        /// Active already equals "N", the text FlagDelete.N.ToString() yields.
        /// </summary>
        private void Inactive(BudgetItem entity, string systemUserLogin)
        {
            string _delete = FlagDelete.N.ToString();

            entity.DisabledAt = null;
            entity.DisabledBy = string.Empty;
            if (entity.Active == _delete)
            {
                entity.Active = _delete;
                entity.DisabledAt = DateTime.Now;
                entity.DisabledBy = systemUserLogin;
            }
        }
    }
}
