/*
 * Serves the system entity tree to callers as DTOSystemEntityTreeView rows and writes SystemEntity
 * rows back through a repository and a unit of work. Reads come from the repository's tree view,
 * narrowed by active flag, search term or removal of one subtree, and each row is copied field by
 * field into a DTO. Get instead reads one base entity and nests its system type, contract and
 * supplier. Add, Edit and Delete stage changes on the repository and then call Save, which commits
 * the unit of work once per operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNETRA.DataTransfer.SystemEntity;
using AutoMapper;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.DataTransfer;
using JALNETRA.Services.Mappings;
using JALNETRA.Data;
using System.Linq.Expressions;
using JALNETRA.DataTransfer.SystemType;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.DataTransfer.Supplier;

namespace JALNETRA.Services
{
    /// <summary>
    /// Implements ISystemEntityService; each instance keeps one repository and one unit of work for
    /// its whole lifetime.
    /// </summary>
    public class SystemEntityService : ISystemEntityService
    {

        /// <summary>
        /// Supplies both base SystemEntity rows and the flattened tree view rows; every write is
        /// staged here before it is committed.
        /// </summary>
        private readonly ISystemEntityRepository _SystemEntityRepository;
        /// <summary>
        /// Commits whatever the repository has staged; only Save calls it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;


        /// <summary>
        /// The caller supplies both objects; Save commits through the unit of work what the write
        /// methods staged on the repository.
        /// </summary>
        public SystemEntityService(IUnitOfWork unitOfWork, ISystemEntityRepository SystemEntityRepository)
        {
            this._unitOfWork = unitOfWork;
            this._SystemEntityRepository = SystemEntityRepository;
        }

        //empty constructor
        public SystemEntityService()
        {
            // One factory instance is passed to both the unit of work and the repository built
            // below.
            IDatabaseFactory _databaseFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(_databaseFactory);
            this._SystemEntityRepository = new SystemEntityRepository(_databaseFactory);
        }

        #region ISystemEntityService Members

        /// <summary>
        /// Returns every tree row, active or not. Select is deferred, so the repository query runs
        /// only when the caller enumerates the result.
        /// </summary>
        public IEnumerable<DTOSystemEntityTreeView> GetAll()
        {
            return _SystemEntityRepository.GetSystemEntityTreeView().Select(x => new DTOSystemEntityTreeView
            {
                Id = x.Id,
                ContractId = x.ContractId,
                ContractName = x.ContractName,
                SupplierTaxId = x.SupplierTaxId,
                SupplierName = x.SupplierName,
                SystemTypeId = x.SystemTypeId,
                SystemTypeTitle = x.SystemTypeTitle,
                ExternalId = x.ExternalId,
                ParentId = x.ParentId,
                Name = x.Name,
                Description = x.Description,
                Active = x.Active,
                ReasonOfDecom = x.ReasonOfDecom,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                HierachizedName = x.HierachizedName,
                Level = x.Level,
                Thread = x.Thread,
                IsGroupHeader = x.IsGroupHeader
            });
        }

        public IEnumerable<DTOSystemEntityTreeView> GetAllTreeViewActive()
        {
            // Keeps only rows whose Active flag is exactly "Y"; rows with "N" or any other value
            // are dropped before projection.
            return this._SystemEntityRepository.GetSystemEntityTreeView().Where(p => p.Active == "Y").Select(x => new DTOSystemEntityTreeView
            {
                Id = x.Id,
                ContractId = x.ContractId,
                ContractName = x.ContractName,
                SupplierTaxId = x.SupplierTaxId,
                SupplierName = x.SupplierName,
                SystemTypeId = x.SystemTypeId,
                SystemTypeTitle = x.SystemTypeTitle,
                ExternalId = x.ExternalId,
                ParentId = x.ParentId,
                Name = x.Name,
                Description = x.Description,
                Active = x.Active,
                ReasonOfDecom = x.ReasonOfDecom,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                HierachizedName = x.HierachizedName,
                Level = x.Level,
                Thread = x.Thread,
                IsGroupHeader = x.IsGroupHeader
            });
        }

        /// <summary>
        /// Returns the same unfiltered rows and the same field copy as GetAll.
        /// </summary>
        public IEnumerable<DTOSystemEntityTreeView> GetAllTreeView()
        {
            return this._SystemEntityRepository.GetSystemEntityTreeView().Select(x => new DTOSystemEntityTreeView
            {
                Id = x.Id,
                ContractId = x.ContractId,
                ContractName = x.ContractName,
                SupplierTaxId = x.SupplierTaxId,
                SupplierName = x.SupplierName,
                SystemTypeId = x.SystemTypeId,
                SystemTypeTitle = x.SystemTypeTitle,
                ExternalId = x.ExternalId,
                ParentId = x.ParentId,
                Name = x.Name,
                Description = x.Description,
                Active = x.Active,
                ReasonOfDecom = x.ReasonOfDecom,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                HierachizedName = x.HierachizedName,
                Level = x.Level,
                Thread = x.Thread,
                IsGroupHeader = x.IsGroupHeader
            });
        }

        public IEnumerable<DTOSystemEntityTreeView> GetAllExcept(int Id)
        {
            // This excludes the entity itself and all of its descendants, leaving candidates for a
            // new parent. For Id 5, row 5 and every row below it are removed, and other rows with
            // no parent are always kept.
            List<int> descendantIds = DataExtensions.GetDescendantIds(Id, parentId => this._SystemEntityRepository.GetMany(p => p.ParentId == parentId).Select(p => p.Id));
            // descendantIds is filled before this query is built and captured by the Where, so the
            // subtree is read once rather than once per row; each tree row is then checked against
            // that list.
            return this._SystemEntityRepository.GetSystemEntityTreeView().Where(a => a.Id != Id && !descendantIds.Contains(a.Id)).Select(x => new DTOSystemEntityTreeView
            {
                Id = x.Id,
                ContractId = x.ContractId,
                ContractName = x.ContractName,
                SupplierTaxId = x.SupplierTaxId,
                SupplierName = x.SupplierName,
                SystemTypeId = x.SystemTypeId,
                SystemTypeTitle = x.SystemTypeTitle,
                ExternalId = x.ExternalId,
                ParentId = x.ParentId,
                Name = x.Name,
                Description = x.Description,
                Active = x.Active,
                ReasonOfDecom = x.ReasonOfDecom,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                HierachizedName = x.HierachizedName,
                Level = x.Level,
                Thread = x.Thread,
                IsGroupHeader = x.IsGroupHeader
            });
        }



        /// <summary>
        /// A null or empty term returns the whole tree. Otherwise a row is kept when any of the
        /// eight text columns contains the term, combined with OR. Example: term "Y" keeps every
        /// active row, because Active "Y" contains it, plus any row whose other columns contain
        /// "Y".
        /// </summary>
        public IEnumerable<DTOSystemEntityTreeView> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            var entity = string.IsNullOrEmpty(term) ? this._SystemEntityRepository.GetSystemEntityTreeView()
                                             : this._SystemEntityRepository.GetSystemEntityTreeView().Where(x => x.Name.Contains(term) || 
                                                                                                                x.Description.Contains(term)||
                                                                                                                x.ReasonOfDecom.Contains(term)||
                                                                                                                x.ExternalId.Contains(term)||
                                                                                                                x.SystemTypeTitle.Contains(term) ||
                                                                                                                x.SupplierName.Contains(term) ||
                                                                                                                x.ContractName.Contains(term) || 
                                                                                                                x.Active.Contains(term));
            // Applies the same field-by-field copy as the other read methods, after filtering; the
            // result is still a deferred query when returned.
            var entity2 = entity.Select(x => new DTOSystemEntityTreeView
            {
                Id = x.Id,
                ContractId = x.ContractId,
                ContractName = x.ContractName,
                SupplierTaxId = x.SupplierTaxId,
                SupplierName = x.SupplierName,
                SystemTypeId = x.SystemTypeId,
                SystemTypeTitle = x.SystemTypeTitle,
                ExternalId = x.ExternalId,
                ParentId = x.ParentId,
                Name = x.Name,
                Description = x.Description,
                Active = x.Active,
                ReasonOfDecom = x.ReasonOfDecom,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                HierachizedName = x.HierachizedName,
                Level = x.Level,
                Thread = x.Thread,
                IsGroupHeader = x.IsGroupHeader
            });
            return entity2;
        }



        /// <summary>
        /// Reads the base entity rather than the tree view, so HierachizedName, Level, Thread and
        /// IsGroupHeader keep their default values. SystemType, and Contract with its Supplier, are
        /// filled as nested DTOs instead.
        /// </summary>
        public DTOSystemEntityTreeView Get(int id)
        {
            var x = this._SystemEntityRepository.GetById(id);

            // x, x.SystemType, x.Contract and x.Contract.Supplier are all dereferenced, so a null
            // for any of them throws NullReferenceException. Supplier.TaxId is taken from the
            // contract's SupplierTaxId, not from the supplier row.
            return new DTOSystemEntityTreeView
            {
                Id = x.Id,
                ContractId = x.ContractId,
                SystemTypeId = x.SystemTypeId,
                ExternalId = x.ExternalId,
                ParentId = x.ParentId,
                Name = x.Name,
                Description = x.Description,
                Active = x.Active,
                ReasonOfDecom = x.ReasonOfDecom,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                SystemType = new DTOSystemType
                {
                    Id = x.SystemType.Id,
                    Title = x.SystemType.Title
                },
                Contract = new DTOContract
                {
                    Id = x.Contract.Id,
                    Name = x.Contract.Name,
                    SupplierTaxId = x.Contract.SupplierTaxId,
                    Supplier = new DTOSupplier
                    {
                        TaxId = x.Contract.SupplierTaxId,
                        Name = x.Contract.Supplier.Name
                    }
                }
            };
        }

        /// <summary>
        /// Copies every DTO field, including Id, CreatedBy and CreatedAt, into a new entity.
        /// Nothing is defaulted here, so the caller must supply the audit values.
        /// </summary>
        public void Add(DTOSystemEntity x)
        {
            var contract = new SystemEntity
            {
                Id = x.Id,
                ContractId = x.ContractId,
                SystemTypeId = x.SystemTypeId,
                ExternalId = x.ExternalId,
                ParentId = x.ParentId,
                Name = x.Name,
                Description = x.Description,
                Active = x.Active,
                ReasonOfDecom = x.ReasonOfDecom,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt
            };
            this._SystemEntityRepository.Add(contract);

            // Commits at once, so each Add is its own unit of work.
            Save();
        }

        /// <summary>
        /// Soft delete: no row is removed. The entity and its whole subtree are marked inactive and
        /// committed together in one Save.
        /// </summary>
        public void Delete(int id, string systemUserLogin)
        {
            var entity = this._SystemEntityRepository.GetById(id);
            // 'N'.ToString() is "N", the opposite of the "Y" the active-only reads test for.
            entity.Active = 'N'.ToString();
            // DateTime.Now is local time and is read again for each descendant, so the stamps
            // across a subtree can differ slightly.
            entity.DisabledAt = DateTime.Now;
            entity.DisabledBy = systemUserLogin;

            this._SystemEntityRepository.Update(entity);
            // Descendants are staged before Save, so the root and its subtree commit in the same
            // call.
            InactiveAllChildrens(entity.Id, systemUserLogin);

            Save();
        }

        /// <summary>
        /// Walks the tree depth first. For each direct child of parentId it sets Active to "N",
        /// stamps the user and time, stages the update, then recurses into that child's children. A
        /// leaf's GetMany returns nothing, which ends that branch. Children that are already
        /// inactive are updated again.
        /// </summary>
        private void InactiveAllChildrens(int parentId, string systemUserLogin)
        {
            var entities = this._SystemEntityRepository.GetMany(x => x.ParentId == parentId);
            foreach (var entity in entities)
            {
                entity.Active = 'N'.ToString();
                entity.DisabledAt = DateTime.Now;
                entity.DisabledBy = systemUserLogin;

                this._SystemEntityRepository.Update(entity);
                InactiveAllChildrens(entity.Id, systemUserLogin);
            }
        }

        /// <summary>
        /// Builds a detached entity from the DTO and passes it to Update, so every mapped column is
        /// overwritten with the DTO's values, including CreatedBy and CreatedAt; the caller must
        /// send the full current row. Unlike Delete, setting Active to "N" here does not change any
        /// descendants.
        /// </summary>
        public void Edit(DTOSystemEntity x)
        {
            var contract = new SystemEntity
            {
                Id = x.Id,
                ContractId = x.ContractId,
                SystemTypeId = x.SystemTypeId,
                ExternalId = x.ExternalId,
                ParentId = x.ParentId,
                Name = x.Name,
                Description = x.Description,
                Active = x.Active,
                ReasonOfDecom = x.ReasonOfDecom,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt
            };
            this._SystemEntityRepository.Update(contract);

            Save();
        }

        /// <summary>
        /// Commits everything staged on the repository since the last commit. The write methods
        /// call it themselves, so callers need it only after staging work of their own.
        /// </summary>
        public void Save()
        {
            this._unitOfWork.Commit();
        }

        #endregion

        
    }
}
