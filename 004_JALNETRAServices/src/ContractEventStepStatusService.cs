/*
 * Serves contract event step status records as DTOContractEventStepStatus objects, reading and
 * writing them through a repository whose changes a unit of work commits. Read methods copy each
 * entity's fields into a DTO and by default order the list by Active descending, then
 * DisplayOrder, then Title; GetByTerm first narrows rows by a search term over six fields. Add,
 * Edit and Delete each hand one entity to the repository and then commit through Save.
 */
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Domain.Entities;
using LinqKit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace JALNETRA.Services
{
    public class ContractEventStepStatusService : IContractEventStepStatusService
    {
        #region "Constructor"

        private readonly IContractEventStepStatusRepository _ContractEventStepStatusRepository;
        private readonly IUnitOfWork _unitOfWork;


        public ContractEventStepStatusService(IUnitOfWork unitOfWork, IContractEventStepStatusRepository ContractEventStepStatusRepository)
        {
            _unitOfWork = unitOfWork;
            _ContractEventStepStatusRepository = ContractEventStepStatusRepository;
        }

        /// <summary>
        /// Without injection, a single DatabaseFactory is created and passed to both the unit of
        /// work and the repository.
        /// </summary>
        public ContractEventStepStatusService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _ContractEventStepStatusRepository = new ContractEventStepStatusRepository(databaseFactory);
        }

        #endregion

        #region "Method"
        /// <summary>
        /// Active is a string, so OrderByDescending compares it as text: a status disabled through
        /// Delete holds "N" and sorts after any value that compares greater, with ties broken by
        /// DisplayOrder, then Title.
        /// </summary>
        public IEnumerable<DTOContractEventStepStatus> GetAll()
        {
            return
                _ContractEventStepStatusRepository.GetAll().Select(x => new DTOContractEventStepStatus
                {
                    Id = x.Id,
                    Title = x.Title,  Description = x.Description, Weight = x.Weight, DisplayOrder = x.DisplayOrder, Active = x.Active, CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt, DisabledBy = x.DisabledBy, DisabledAt = x.DisabledAt, BgColor = x.BgColor, ChartBgColor = x.ChartBgColor
                })
                 .OrderByDescending(o => o.Active)
                .ThenBy(d => d.DisplayOrder)
                .ThenBy(t => t.Title);
        }


        public IEnumerable<DTOContractEventStepStatus> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // With a term, a row matches if Id, Weight or DisplayOrder as text, or Title,
            // Description or Active contains it; the term "N" therefore also matches every row
            // disabled by Delete, and "1" matches DisplayOrder 1, 10 or 21.
            var qry = string.IsNullOrEmpty(term)
                ? _ContractEventStepStatusRepository.GetAll().Select(x => new DTOContractEventStepStatus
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
                    BgColor = x.BgColor, ChartBgColor = x.ChartBgColor
                })
                : _ContractEventStepStatusRepository.GetMany(x =>
                           x.Id.ToString().Contains(term)
                        || x.Title.Contains(term)
                        || x.Description.Contains(term)
                        || x.Weight.ToString().Contains(term)
                        || x.DisplayOrder.ToString().Contains(term)
                        || x.Active.Contains(term)
                )
                .Select(x => new DTOContractEventStepStatus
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
                    BgColor = x.BgColor, ChartBgColor = x.ChartBgColor
                }
                                            );
            // An empty sortBy keeps the default Active, DisplayOrder, Title order; any other
            // value, null included, goes to the string-based OrderBy with sortDirection.
            return (sortBy != "") ? qry.OrderBy(sortBy, sortDirection) : qry.OrderByDescending(o => o.Active).ThenBy(d => d.DisplayOrder).ThenBy(t => t.Title);
        }

       

        public DTOContractEventStepStatus Get(int id)
        {

            var qry = _ContractEventStepStatusRepository.GetById(id);
            return new DTOContractEventStepStatus
            {
                Id = qry.Id,
                Title = qry.Title, 
                Description = qry.Description, Weight = qry.Weight, DisplayOrder = qry.DisplayOrder, Active = qry.Active, CreatedBy = qry.CreatedBy, CreatedAt = qry.CreatedAt, DisabledBy = qry.DisabledBy, DisabledAt = qry.DisabledAt, BgColor = qry.BgColor, ChartBgColor = qry.ChartBgColor
            };
        }

        /// <summary>
        /// Unlike ContractEventService.Add, this returns nothing, so the caller does not get the
        /// stored Id back.
        /// </summary>
        public void Add(DTOContractEventStepStatus x)
        {
            var qry = new ContractEventStepStatus
            {
                Id = x.Id,
                Title = x.Title, 
                Description = x.Description, Weight = x.Weight, DisplayOrder = x.DisplayOrder, Active = x.Active, CreatedBy = x.CreatedBy, CreatedAt = x.CreatedAt, DisabledBy = x.DisabledBy, DisabledAt = x.DisabledAt, BgColor = x.BgColor, ChartBgColor = x.ChartBgColor
            };
            _ContractEventStepStatusRepository.Add(qry);
            Save();
        }

        /// <summary>
        /// Soft delete: sets Active to "N" and stamps DisabledBy and the local DisabledAt before
        /// Update, so the row stays and GetAll still lists it under the Active ordering.
        /// </summary>
        public void Delete(int id, string user)
        {
            var k = _ContractEventStepStatusRepository.GetById(id);
            k.Active = "N";
            k.DisabledBy = user;
            k.DisabledAt = DateTime.Now;
            _ContractEventStepStatusRepository.Update(k);
            Save();
        }

        public void Edit(DTOContractEventStepStatus x)
        {
            // Builds a fresh entity from the DTO instead of loading the stored one, so Active, the
            // Created fields and the Disabled fields are all passed to Update exactly as the
            // caller supplied them.
            var qry = new ContractEventStepStatus
            {
                Id = x.Id,
                Title = x.Title,  Description = x.Description, Weight = x.Weight, DisplayOrder = x.DisplayOrder, Active = x.Active, CreatedBy = x.CreatedBy, CreatedAt = x.CreatedAt, DisabledBy = x.DisabledBy, DisabledAt = x.DisabledAt, BgColor = x.BgColor, ChartBgColor = x.ChartBgColor
            };
            _ContractEventStepStatusRepository.Update(qry);
            Save();
        }

        /// <summary>
        /// Commits the unit of work; Add, Edit and Delete each call it right after their repository
        /// call, so no write waits for a later batch.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        #endregion
    }
}
