/*
 * Reads and writes contract type records for callers that work in DTOContractType objects, with a
 * repository staging changes and a unit of work committing them. Each read copies entity fields
 * one by one into DTOs, and lists default to Active descending, then DisplayOrder, then Title.
 * Writes are Add, Edit and a soft Delete, each committed at once by Save.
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
    public class ContractTypeService : IContractTypeService
    {
        #region "Constructor"

        private readonly IContractTypeRepository _ContractTypeRepository;
        private readonly IUnitOfWork _unitOfWork;


        public ContractTypeService(IUnitOfWork unitOfWork, IContractTypeRepository ContractTypeRepository)
        {
            _unitOfWork = unitOfWork;
            _ContractTypeRepository = ContractTypeRepository;
        }

        /// <summary>
        /// On this path, one DatabaseFactory feeds both the unit of work and the repository, so
        /// callers can build the service without passing either dependency.
        /// </summary>
        public ContractTypeService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _ContractTypeRepository = new ContractTypeRepository(databaseFactory);
        }

        #endregion

        #region "Method"
        /// <summary>
        /// No rows are filtered out, so types disabled by Delete (Active "N") are listed too, after
        /// rows whose Active text compares greater.
        /// </summary>
        public IEnumerable<DTOContractType> GetAll()
        {
            return
                _ContractTypeRepository.GetAll().Select(x => new DTOContractType
                {
                    Id = x.Id,
                    Title = x.Title,  Description = x.Description, Weight = x.Weight, DisplayOrder = x.DisplayOrder, Active = x.Active, CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt, DisabledBy = x.DisabledBy, DisabledAt = x.DisabledAt, BgColor = x.BgColor, ChartBgColor = x.ChartBgColor
                })
                 .OrderByDescending(o => o.Active)
                .ThenBy(d => d.DisplayOrder)
                .ThenBy(t => t.Title);
        }


        public IEnumerable<DTOContractType> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns all rows; otherwise the term is matched as a substring
            // of six fields, numbers included as text, so the term "3" matches Id 3, Id 13 or a
            // DisplayOrder of 30.
            var qry = string.IsNullOrEmpty(term)
                ? _ContractTypeRepository.GetAll().Select(x => new DTOContractType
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
                : _ContractTypeRepository.GetMany(x =>
                           x.Id.ToString().Contains(term)
                        || x.Title.Contains(term)
                        || x.Description.Contains(term)
                        || x.Weight.ToString().Contains(term)
                        || x.DisplayOrder.ToString().Contains(term)
                        || x.Active.Contains(term)
                )
                .Select(x => new DTOContractType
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
            // sortBy is used as given whenever it differs from the empty string; only "" restores
            // the default three-key order.
            return (sortBy != "") ? qry.OrderBy(sortBy, sortDirection) : qry.OrderByDescending(o => o.Active).ThenBy(d => d.DisplayOrder).ThenBy(t => t.Title);
        }

       

        public DTOContractType Get(int id)
        {

            // The DTO carries DisabledBy and DisabledAt, so a caller can tell a soft-deleted type
            // apart.
            var qry = _ContractTypeRepository.GetById(id);
            return new DTOContractType
            {
                Id = qry.Id,
                Title = qry.Title, 
                Description = qry.Description, Weight = qry.Weight, DisplayOrder = qry.DisplayOrder, Active = qry.Active, CreatedBy = qry.CreatedBy, CreatedAt = qry.CreatedAt, DisabledBy = qry.DisabledBy, DisabledAt = qry.DisabledAt, BgColor = qry.BgColor, ChartBgColor = qry.ChartBgColor
            };
        }

        /// <summary>
        /// The DTO's Id is copied into the new entity as given, and the commit happens inside this
        /// call; no Id is returned.
        /// </summary>
        public void Add(DTOContractType x)
        {
            var qry = new ContractType
            {
                Id = x.Id,
                Title = x.Title, 
                Description = x.Description, Weight = x.Weight, DisplayOrder = x.DisplayOrder, Active = x.Active, CreatedBy = x.CreatedBy, CreatedAt = x.CreatedAt, DisabledBy = x.DisabledBy, DisabledAt = x.DisabledAt, BgColor = x.BgColor, ChartBgColor = x.ChartBgColor
            };
            _ContractTypeRepository.Add(qry);
            Save();
        }

        /// <summary>
        /// Loads the row, marks it inactive with "N", records who and when with the local
        /// DateTime.Now, then updates and commits; the row itself is kept.
        /// </summary>
        public void Delete(int id, string user)
        {
            var k = _ContractTypeRepository.GetById(id);
            k.Active = "N";
            k.DisabledBy = user;
            k.DisabledAt = DateTime.Now;
            _ContractTypeRepository.Update(k);
            Save();
        }

        public void Edit(DTOContractType x)
        {
            // The entity is rebuilt from the DTO rather than loaded, so any field the caller
            // leaves at its default reaches Update with that default, CreatedBy and CreatedAt
            // included.
            var qry = new ContractType
            {
                Id = x.Id,
                Title = x.Title,  Description = x.Description, Weight = x.Weight, DisplayOrder = x.DisplayOrder, Active = x.Active, CreatedBy = x.CreatedBy, CreatedAt = x.CreatedAt, DisabledBy = x.DisabledBy, DisabledAt = x.DisabledAt, BgColor = x.BgColor, ChartBgColor = x.ChartBgColor
            };
            _ContractTypeRepository.Update(qry);
            Save();
        }

        /// <summary>
        /// The single commit point for the class; each write method calls it once, after staging
        /// its change.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        #endregion
    }
}
