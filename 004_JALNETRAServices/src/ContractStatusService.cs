/*
 * Serves the contract status list: it reads, searches, adds, edits and deactivates ContractStatus
 * rows through a repository, copying fields by hand between the entity and DTOContractStatus.
 * GetAll and the default branch of GetByTerm give the same three-key order: active first, then
 * DisplayOrder, then Title. Writes call the repository and then Save, which commits the unit of
 * work. Deactivation flags a row "N" rather than removing it.
 */
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.ContractStatus;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Services
{
    public class ContractStatusService : IContractStatusService
    {
        private readonly IContractStatusRepository _ContractStatusRepository;
        private readonly IUnitOfWork _unitOfWork;
        public ContractStatusService(IUnitOfWork unitOfWork, IContractStatusRepository ContractStatusRepository)
        {
            _unitOfWork = unitOfWork;
            _ContractStatusRepository = ContractStatusRepository;
        }
        /// <summary>
        /// The repository and the unit of work get the same DatabaseFactory instance, so the Commit
        /// in Save runs on the factory the repository works through.
        /// </summary>
        public ContractStatusService()
        {
            var databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _ContractStatusRepository = new ContractStatusRepository(databaseFactory);
        }

        public IEnumerable<DTOContractStatus> GetAll()
        {
            // The ordering applies to the projected DTOs. Rows (Active, DisplayOrder, Title) of
            // (N,1,"A"), (Y,2,"B") and (Y,1,"C") come out as (Y,1,"C"), (Y,2,"B"), (N,1,"A"),
            // because "Y" sorts after "N" and descending order puts it first.
            return _ContractStatusRepository.GetAll()
                .Select(x => new DTOContractStatus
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
                    DisabledAt = x.DisabledAt,
                    BgColor = x.BgColor,
                    ChartBgColor = x.ChartBgColor
                }).OrderByDescending(o => o.Active).ThenBy(d=> d.DisplayOrder).ThenBy(t=>t.Title);
        }

        public IEnumerable<DTOContractStatus> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns every row; otherwise Id, Weight and DisplayOrder are
            // compared as text, so the term "2" matches Id 2, Id 12 or Weight 20, while Title,
            // Description and Active are searched as strings.
            var result = (string.IsNullOrEmpty(term) ? _ContractStatusRepository.GetAll() : _ContractStatusRepository.GetMany(x => x.Id.ToString().Contains(term)
                                  || x.Title.Contains(term)
                                  || x.Description.Contains(term)
                                  || x.Weight.ToString().Contains(term)
                                  || x.DisplayOrder.ToString().Contains(term)
                                  || x.Active.Contains(term)
                                  )).Select(x => new DTOContractStatus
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
                                      DisabledAt = x.DisabledAt,
                                      BgColor = x.BgColor,
                                      ChartBgColor = x.ChartBgColor
                                  });

            // Only the exact empty string chooses the default order below; null or a property name
            // goes to the OrderBy extension with sortDirection.
            if (sortBy != "") return result.OrderBy(sortBy, sortDirection);
            else return result.OrderByDescending(o => o.Active).ThenBy(d => d.DisplayOrder).ThenBy(t => t.Title);
        }

        public DTOContractStatus Get(int id)
        {
            // If GetById returns null for the id, filling the DTO below throws a
            // NullReferenceException.
            var ContractStatus = _ContractStatusRepository.GetById(id);

            return new DTOContractStatus
            {
                Id = ContractStatus.Id,
                Title = ContractStatus.Title,
                Description = ContractStatus.Description,
                Weight = ContractStatus.Weight,
                DisplayOrder = ContractStatus.DisplayOrder,
                Active = ContractStatus.Active,
                CreatedBy = ContractStatus.CreatedBy,
                CreatedAt = ContractStatus.CreatedAt,
                DisabledBy = ContractStatus.DisabledBy,
                DisabledAt = ContractStatus.DisabledAt,
                BgColor = ContractStatus.BgColor,
                ChartBgColor = ContractStatus.ChartBgColor
            };
        }

        public void Add(DTOContractStatus x)
        {
            // The DTO's Id is copied onto the new row too, so the caller decides what Id the
            // repository receives.
            ContractStatus ContractStatus = new ContractStatus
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
                DisabledAt = x.DisabledAt,
                BgColor = x.BgColor,
                ChartBgColor = x.ChartBgColor
            };

            _ContractStatusRepository.Add(ContractStatus);
            Save();
        }

        public void Delete(int id, string user)
        {
            ContractStatus ContractStatus = _ContractStatusRepository.GetById(id);

            // The record stays stored; it is flagged "N" and stamped with the user and the local
            // time.
            ContractStatus.Active = "N";
            ContractStatus.DisabledBy = user;
            ContractStatus.DisabledAt = DateTime.Now;
            _ContractStatusRepository.Update(ContractStatus);

            Save();
        }

        public void Edit(DTOContractStatus x)
        {
            // Nothing is loaded first: the entity passed to Update is built from the DTO alone, so
            // CreatedBy, CreatedAt and the disabled fields hold exactly what the caller sent back.
            ContractStatus ContractStatus = new ContractStatus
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
                DisabledAt = x.DisabledAt,
                BgColor = x.BgColor,
                ChartBgColor = x.ChartBgColor
            };

            _ContractStatusRepository.Update(ContractStatus);
            Save();
        }
        /// <summary>
        /// Commits the unit of work; Add, Delete and Edit each end by calling it.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}
