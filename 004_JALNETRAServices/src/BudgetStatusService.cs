/*
 * Serves the budget status list: it reads, searches, adds, edits and deactivates BudgetStatus rows
 * through a repository, copying each field by hand between the entity and DTOBudgetStatus. Every
 * write calls the repository and then Save, which commits the unit of work. The entity's date
 * field is named DsabledAt and the DTO's is DisabledAt, and every copy maps one onto the other.
 */
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.BudgetStatus;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Services
{
    public class BudgetStatusService : IBudgetStatusService
    {
        private readonly IBudgetStatusRepository _BudgetStatusRepository;
        private readonly IUnitOfWork _unitOfWork;
        public BudgetStatusService(IUnitOfWork unitOfWork, IBudgetStatusRepository BudgetStatusRepository)
        {
            _unitOfWork = unitOfWork;
            _BudgetStatusRepository = BudgetStatusRepository;
        }
        /// <summary>
        /// Builds one DatabaseFactory and hands it to both the unit of work and the repository, so
        /// the Commit in Save runs on the same factory the repository works through.
        /// </summary>
        public BudgetStatusService()
        {
            var databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _BudgetStatusRepository = new BudgetStatusRepository(databaseFactory);
        }

        /// <summary>
        /// Rows come back in repository order with no sorting, unlike the default order in
        /// GetByTerm.
        /// </summary>
        public IEnumerable<DTOBudgetStatus> GetAll()
        {
            return _BudgetStatusRepository.GetAll().Select(x => new DTOBudgetStatus
            {
                Id = x.Id,
                Title = x.Title,
                Description = x.Description,
                Weight = x.Weight,
                DisplayOrder = x.DisplayOrder,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy =x.DisabledBy,
                DisabledAt = x.DsabledAt,
                BgColor = x.BgColor,
                ChartBgColor = x.ChartBgColor
            });
        }

        public IEnumerable<DTOBudgetStatus> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // With a null or empty term all rows are returned; otherwise the numeric fields are
            // searched as text, so the term "1" matches Id 12, Weight 10 or DisplayOrder 1, and
            // the term "Y" matches every row whose Active is "Y".
            var result = (string.IsNullOrEmpty(term) ? _BudgetStatusRepository.GetAll() : _BudgetStatusRepository.GetMany(x => x.Id.ToString().Contains(term)
                                  || x.Title.Contains(term)
                                  || x.Description.Contains(term)
                                  || x.Weight.ToString().Contains(term)
                                  || x.DisplayOrder.ToString().Contains(term)
                                  || x.Active.Contains(term)
                                  )).Select(x => new DTOBudgetStatus
                                  {
                                      Id = x.Id,
                                      Title = x.Title,
                                      Description = x.Description,
                                      Weight = x.Weight,
                                      DisplayOrder = x.DisplayOrder,
                                      Active = x.Active,
                                      CreatedBy = x.CreatedBy,
                                      CreatedAt = x.CreatedAt,
                                      DisabledBy = x.DisabledBy,
                                      DisabledAt = x.DsabledAt,
                                      BgColor = x.BgColor,
                                      ChartBgColor = x.ChartBgColor
                                  });

            // Only the empty string picks the default order; any other sortBy, null included, goes
            // to the OrderBy extension with sortDirection as the direction.
            if (sortBy != "") return result.OrderBy(sortBy, sortDirection);
            else return result.OrderByDescending(o => o.Active).ThenBy(t => t.DisplayOrder);
        }

        public DTOBudgetStatus Get(int id)
        {
            // If GetById yields null, reading its fields below throws a NullReferenceException.
            var BudgetStatus = _BudgetStatusRepository.GetById(id);

            return new DTOBudgetStatus
            {
                Id = BudgetStatus.Id,
                Title = BudgetStatus.Title,
                Description = BudgetStatus.Description,
                Weight = BudgetStatus.Weight,
                DisplayOrder = BudgetStatus.DisplayOrder,
                Active = BudgetStatus.Active,
                CreatedBy = BudgetStatus.CreatedBy,
                CreatedAt = BudgetStatus.CreatedAt,
                DisabledBy = BudgetStatus.DisabledBy,
                DisabledAt = BudgetStatus.DsabledAt,
                BgColor = BudgetStatus.BgColor,
                ChartBgColor = BudgetStatus.ChartBgColor
            };
        }

        public void Add(DTOBudgetStatus x)
        {
            // Id is copied from the DTO as well, so whatever Id the caller sends reaches the
            // repository with the new row.
            BudgetStatus BudgetStatus = new BudgetStatus
            {
                Id = x.Id,
                Title = x.Title,
                Description = x.Description,
                Weight = x.Weight,
                DisplayOrder = x.DisplayOrder,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DsabledAt = x.DisabledAt,
                BgColor = x.BgColor,
                ChartBgColor = x.ChartBgColor
            };

            _BudgetStatusRepository.Add(BudgetStatus);
            Save();
        }

        public void Delete(int id, string user)
        {
            BudgetStatus BudgetStatus = _BudgetStatusRepository.GetById(id);

            // Deactivation keeps the row, flags it "N" and stamps the user and the local time into
            // DisabledBy and DsabledAt.
            BudgetStatus.Active = "N";
            BudgetStatus.DisabledBy = user;
            BudgetStatus.DsabledAt = DateTime.Now;
            _BudgetStatusRepository.Update(BudgetStatus);

            Save();
        }

        public void Edit(DTOBudgetStatus x)
        {
            // A new entity is built from the DTO instead of loading the stored row, so every field
            // handed to Update, CreatedBy and CreatedAt included, is whatever the caller sent.
            BudgetStatus BudgetStatus = new BudgetStatus
            {
                Id = x.Id,
                Title = x.Title,
                Description = x.Description,
                Weight = x.Weight,
                DisplayOrder = x.DisplayOrder,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DsabledAt = x.DisabledAt,
                BgColor = x.BgColor,
                ChartBgColor = x.ChartBgColor
            };

            _BudgetStatusRepository.Update(BudgetStatus);
            Save();
        }
        /// <summary>
        /// Commits the unit of work; Add, Delete and Edit each end here.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}
