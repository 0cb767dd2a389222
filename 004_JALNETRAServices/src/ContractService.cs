/*
 * Serves contract records over WCF. It reads them from a contract repository and returns
 * DTOContract objects, and it writes new, edited and disabled contracts back. Reads either map
 * entities with AutoMapper or build the DTO field by field, then filter by a free-text term and by
 * a fixed set of closed status titles, and sort by a named column or a default order. Writes stage
 * changes in the contract repository and in two link repositories, one for instances and one for
 * areas. Nothing reaches the database until Save commits the unit of work. Add and Edit wrap their
 * staging and commits in a TransactionScope, so a contract and its links are stored together or
 * not at all.
 */
using AutoMapper;
using JALNETRA.Common.Log;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.DataTransfer.Supplier;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Transactions;
using System.Linq.Expressions;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives each service call a fresh instance, so the repositories, unit of work and
    /// logger held in fields are never shared between calls.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ContractService : IContractService
    {
        /// <summary>
        /// Main repository for contract rows; every read and every contract-level write goes
        /// through it.
        /// </summary>
        private readonly IContractRepository _ContractRepository;
        /// <summary>
        /// Link rows between a contract and instance ids, rebuilt wholesale by AddInstances.
        /// </summary>
        private readonly IContractCrossInstanceRepository _ContractCrossInstanceRepository;
        /// <summary>
        /// Link rows between a contract and area ids, rebuilt wholesale by AddAreas.
        /// </summary>
        private readonly IContractCrossAreaRepository _ContractCrossAreaRepository;
        /// <summary>
        /// Commit point for staged changes; Save is the only member that calls it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Logger used to dump incoming DTOs at debug level and to record errors before they are
        /// rethrown.
        /// </summary>
        private readonly LogManager _log = new LogManager();

        #region . Constructors .

        /// <summary>
        /// Takes the unit of work and the contract repository from the caller. It derives the
        /// database factory from that unit of work, so the two link repositories built here stage
        /// into the same context that Commit writes out.
        /// </summary>
        public ContractService(IUnitOfWork unitOfWork, IContractRepository ContractRepository)
        {
            _unitOfWork = unitOfWork;
            _ContractRepository = ContractRepository;
            IDatabaseFactory dbFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _ContractCrossInstanceRepository = new ContractCrossInstanceRepository(dbFactory);
            _ContractCrossAreaRepository = new ContractCrossAreaRepository(dbFactory);
        }

        /// <summary>
        /// Parameterless path: one DatabaseFactory feeds the unit of work and all three
        /// repositories, which lets a single Save commit changes made through any of them.
        /// </summary>
        public ContractService()
        {
            IDatabaseFactory dbFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(dbFactory);
            _ContractRepository = new ContractRepository(dbFactory);
            _ContractCrossInstanceRepository = new ContractCrossInstanceRepository(dbFactory);
            _ContractCrossAreaRepository = new ContractCrossAreaRepository(dbFactory);
        }
        #endregion

        /// <summary>
        /// Returns every contract, including disabled ones. Sorting descending on the Active flag
        /// puts "Y" before "N", and contracts with the same flag are ordered by name.
        /// </summary>
        public IEnumerable<DTOContract> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOContract>>(_ContractRepository.GetAll().OrderByDescending(a => a.Active).ThenBy(n => n.Name));
        }

        /// <summary>
        /// Uses the same order as GetAll but keeps only rows whose Active is exactly "Y". The
        /// descending sort on Active then sees a single value, so the result is in effect ordered
        /// by name.
        /// </summary>
        public IEnumerable<DTOContract> GetAllActive()
        {
            return Mapper.Map<IEnumerable<DTOContract>>(_ContractRepository.GetMany(g => g.Active == "Y").OrderByDescending(a => a.Active).ThenBy(n => n.Name));
        }

        /// <summary>
        /// Free-text search over all contracts, returning DTOs built directly in the query rather
        /// than through AutoMapper.
        /// </summary>
        public IEnumerable<DTOContract> GetByTerm(string term, string sortBy, bool sortDirection, string user)
        {
            // A null or empty term returns every contract. Otherwise a row matches when Name,
            // SupplierTaxId or Comments contains the term, or when the text form of StartAt or
            // EndsAt does. For example, the term "lease" matches a contract named "Office lease"
            // and one whose comments mention a lease. In both branches the owned area name,
            // managed area name, type title and status title become an empty string when the
            // related record is null.
            var ret = (string.IsNullOrEmpty(term)
                ? _ContractRepository.GetAll()
                    .Select(x => new DTOContract()
                    {
                        Id = x.Id,
                        SupplierTaxId = x.SupplierTaxId,
                        Name = x.Name,
                        StartAt = x.StartAt,
                        EndsAt = x.EndsAt,
                        Comments = x.Comments,
                        LastQa = x.LastQa,
                        Active = x.Active,
                        CreatedBy = x.CreatedBy,
                        CreatedAt = x.CreatedAt,
                        DisabledBy = x.DisabledBy,
                        DisabledAt = x.DisabledAt,
                        ParentId = x.ParentId,
                        ContractStatusId = x.ContractStatusId,
                        OwnedByAreaId = x.OwnedByAreaId,
                        ManagedByAreaId = x.ManagedByAreaId,
                        OriginalContractId = x.OriginalContractId,
                        PreviousContractId = x.PreviousContractId,
                        Investment = x.Investment,
                        InitialMontlyInstallment = x.InitialMontlyInstallment,
                        MonthlyInstallment = x.MonthlyInstallment,
                        Amount = x.Amount,
                        CurrencyId = x.CurrencyId,
                        EarlyTerminatedBy = x.EarlyTerminatedBy,
                        EarlyTerminatedAt = x.EarlyTerminatedAt,
                        EarlyTerminatedReason = x.EarlyTerminatedReason,
                        EarlyTerminatedApprovalBy = x.EarlyTerminatedApprovalBy,
                        EarlyTerminatedApprovalAt = x.EarlyTerminatedApprovalAt,
                        ContractTypeId = x.ContractTypeId,
                        Supplier = new DTOSupplier { Name = x.Supplier.Name },
                        ContractStatusColor = x.ContractStatus.BgColor,
                        SupplierName = x.Supplier.Name,
                        OwnedAreaName = x.Area_OwnedByAreaId != null ? (x.Area_OwnedByAreaId).Name : string.Empty,
                        ManagedAreaName = x.Area_ManagedByAreaId != null ? (x.Area_ManagedByAreaId).Name : string.Empty,
                        ContractTypeName = (x.ContractType != null ? x.ContractType.Title : string.Empty),
                        ContractStatusName = (x.ContractStatus != null ? x.ContractStatus.Title : string.Empty)
                    })

                                 : _ContractRepository.GetMany(x =>
                    x.Name.Contains(term) ||
                    x.SupplierTaxId.Contains(term) ||
                    x.Name.Contains(term) ||
                    x.Comments.Contains(term) ||
                    x.StartAt.ToString().Contains(term) ||
                    x.EndsAt.ToString().Contains(term))
                    .Select(x => new DTOContract()
                    {
                        Id = x.Id,
                        SupplierTaxId = x.SupplierTaxId,
                        Name = x.Name,
                        StartAt = x.StartAt,
                        EndsAt = x.EndsAt,
                        Comments = x.Comments,
                        LastQa = x.LastQa,
                        Active = x.Active,
                        CreatedBy = x.CreatedBy,
                        CreatedAt = x.CreatedAt,
                        DisabledBy = x.DisabledBy,
                        DisabledAt = x.DisabledAt,
                        ParentId = x.ParentId,
                        ContractStatusId = x.ContractStatusId,
                        OwnedByAreaId = x.OwnedByAreaId,
                        ManagedByAreaId = x.ManagedByAreaId,
                        OriginalContractId = x.OriginalContractId,
                        PreviousContractId = x.PreviousContractId,
                        Investment = x.Investment,
                        InitialMontlyInstallment = x.InitialMontlyInstallment,
                        MonthlyInstallment = x.MonthlyInstallment,
                        Amount = x.Amount,
                        CurrencyId = x.CurrencyId,
                        EarlyTerminatedBy = x.EarlyTerminatedBy,
                        EarlyTerminatedAt = x.EarlyTerminatedAt,
                        EarlyTerminatedReason = x.EarlyTerminatedReason,
                        EarlyTerminatedApprovalBy = x.EarlyTerminatedApprovalBy,
                        EarlyTerminatedApprovalAt = x.EarlyTerminatedApprovalAt,
                        ContractTypeId = x.ContractTypeId,
                        Supplier = new DTOSupplier { Name = x.Supplier.Name },
                        ContractStatusColor = x.ContractStatus.BgColor,
                        SupplierName = x.Supplier.Name,
                        OwnedAreaName = x.Area_OwnedByAreaId != null ? (x.Area_OwnedByAreaId).Name : string.Empty,
                        ManagedAreaName = x.Area_ManagedByAreaId != null ? (x.Area_ManagedByAreaId).Name : string.Empty,
                        ContractTypeName = (x.ContractType != null ? x.ContractType.Title : string.Empty),
                        ContractStatusName = (x.ContractStatus != null ? x.ContractStatus.Title : string.Empty)

                    }));

            // A non-empty sortBy goes to the name-based OrderBy overload, with sortDirection as
            // the direction flag. Only the exact empty string falls back to the default order. A
            // null sortBy is not equal to "" and so takes this first branch.
            if (sortBy != "")
            {

                return ret.OrderBy(sortBy, sortDirection);
            }
            else
            {
                // The default order is ascending on Active, so with values "Y" and "N" the
                // disabled "N" rows come first. Within each group, rows are ordered by EndsAt,
                // earliest first.
                return ret.OrderBy(a => a.Active).ThenBy(n => n.EndsAt);
            }

        }

        /// <summary>
        /// Runs the same search and projection as GetByTerm, restricted to contracts whose status
        /// title is not in the closed list. For example, a contract with status "Archived" is left
        /// out, while one whose status title is none of the four closed titles is kept.
        /// </summary>
        public IEnumerable<DTOContract> GetOpenedByTerm(string term, string sortBy, bool sortDirection, string user)
        {
            // Fetched once per call and captured by the filter lambdas below.
            var closedContractStatus = GetContractStatusClosed();
            // With a term, both the text match and the open-status test must hold. The parentheses
            // around the OR chain keep the final AND applying to the whole group.
            var ret = (string.IsNullOrEmpty(term)
            ? _ContractRepository.GetMany(x => !closedContractStatus.Contains(x.ContractStatus.Title))
                .Select(x => new DTOContract()
            {
                Id = x.Id,
                SupplierTaxId = x.SupplierTaxId,
                Name = x.Name,
                StartAt = x.StartAt,
                EndsAt = x.EndsAt,
                Comments = x.Comments,
                LastQa = x.LastQa,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                ParentId = x.ParentId,
                ContractStatusId = x.ContractStatusId,
                OwnedByAreaId = x.OwnedByAreaId,
                ManagedByAreaId = x.ManagedByAreaId,
                OriginalContractId = x.OriginalContractId,
                PreviousContractId = x.PreviousContractId,
                Investment = x.Investment,
                InitialMontlyInstallment = x.InitialMontlyInstallment,
                MonthlyInstallment = x.MonthlyInstallment,
                Amount = x.Amount,
                CurrencyId = x.CurrencyId,
                EarlyTerminatedBy = x.EarlyTerminatedBy,
                EarlyTerminatedAt = x.EarlyTerminatedAt,
                EarlyTerminatedReason = x.EarlyTerminatedReason,
                EarlyTerminatedApprovalBy = x.EarlyTerminatedApprovalBy,
                EarlyTerminatedApprovalAt = x.EarlyTerminatedApprovalAt,
                ContractTypeId = x.ContractTypeId,
                Supplier = new DTOSupplier { Name = x.Supplier.Name },
                ContractStatusColor = x.ContractStatus.BgColor,
                SupplierName = x.Supplier.Name,
                OwnedAreaName = x.Area_OwnedByAreaId != null ? (x.Area_OwnedByAreaId).Name : string.Empty,
                ManagedAreaName = x.Area_ManagedByAreaId != null ? (x.Area_ManagedByAreaId).Name : string.Empty,
                ContractTypeName = (x.ContractType != null ? x.ContractType.Title : string.Empty),
                ContractStatusName = (x.ContractStatus != null ? x.ContractStatus.Title : string.Empty)
            })

            : _ContractRepository.GetMany(x => 
                (x.Name.Contains(term) || 
                x.SupplierTaxId.Contains(term) ||
                x.Name.Contains(term) ||
                x.Comments.Contains(term) ||
                x.StartAt.ToString().Contains(term) ||
                x.EndsAt.ToString().Contains(term)) &&
                !closedContractStatus.Contains(x.ContractStatus.Title))
                .Select(x => new DTOContract()
            {
                Id = x.Id,
                SupplierTaxId = x.SupplierTaxId,
                Name = x.Name,
                StartAt = x.StartAt,
                EndsAt = x.EndsAt,
                Comments = x.Comments,
                LastQa = x.LastQa,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                ParentId = x.ParentId,
                ContractStatusId = x.ContractStatusId,
                OwnedByAreaId = x.OwnedByAreaId,
                ManagedByAreaId = x.ManagedByAreaId,
                OriginalContractId = x.OriginalContractId,
                PreviousContractId = x.PreviousContractId,
                Investment = x.Investment,
                InitialMontlyInstallment = x.InitialMontlyInstallment,
                MonthlyInstallment = x.MonthlyInstallment,
                Amount = x.Amount,
                CurrencyId = x.CurrencyId,
                EarlyTerminatedBy = x.EarlyTerminatedBy,
                EarlyTerminatedAt = x.EarlyTerminatedAt,
                EarlyTerminatedReason = x.EarlyTerminatedReason,
                EarlyTerminatedApprovalBy = x.EarlyTerminatedApprovalBy,
                EarlyTerminatedApprovalAt = x.EarlyTerminatedApprovalAt,
                ContractTypeId = x.ContractTypeId,
                Supplier = new DTOSupplier { Name = x.Supplier.Name },
                ContractStatusColor = x.ContractStatus.BgColor,
                SupplierName = x.Supplier.Name,
                OwnedAreaName = x.Area_OwnedByAreaId != null ? (x.Area_OwnedByAreaId).Name : string.Empty,
                ManagedAreaName = x.Area_ManagedByAreaId != null ? (x.Area_ManagedByAreaId).Name : string.Empty,
                ContractTypeName = (x.ContractType != null ? x.ContractType.Title : string.Empty),
                ContractStatusName = (x.ContractStatus != null ? x.ContractStatus.Title : string.Empty)

                }));

            // Follows the same rule as GetByTerm: a named column when sortBy is non-empty,
            // otherwise Active then EndsAt, both ascending.
            if (sortBy != "")
            {

                return ret.OrderBy(sortBy, sortDirection);
            }
            else
            {
                return ret.OrderBy(a => a.Active).ThenBy(n => n.EndsAt);
            }

        }

        /// <summary>
        /// Mirror of GetOpenedByTerm: keeps only contracts whose status title is one of the closed
        /// titles, such as "Rejected" or "Stopped".
        /// </summary>
        public IEnumerable<DTOContract> GetClosedByTerm(string term, string sortBy, bool sortDirection, string user)
        {
            var closedContractStatus = GetContractStatusClosed();
            // The closed-status test is ANDed with the whole OR group of text matches, so a term
            // hit alone never brings in a contract with an open status.
            var ret = (string.IsNullOrEmpty(term)
            ? _ContractRepository.GetMany(x =>
            closedContractStatus.Contains(x.ContractStatus.Title))
            .Select(x => new DTOContract()
            {
                Id = x.Id,
                SupplierTaxId = x.SupplierTaxId,
                Name = x.Name,
                StartAt = x.StartAt,
                EndsAt = x.EndsAt,
                Comments = x.Comments,
                LastQa = x.LastQa,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                ParentId = x.ParentId,
                ContractStatusId = x.ContractStatusId,
                OwnedByAreaId = x.OwnedByAreaId,
                ManagedByAreaId = x.ManagedByAreaId,
                OriginalContractId = x.OriginalContractId,
                PreviousContractId = x.PreviousContractId,
                Investment = x.Investment,
                InitialMontlyInstallment = x.InitialMontlyInstallment,
                MonthlyInstallment = x.MonthlyInstallment,
                Amount = x.Amount,
                CurrencyId = x.CurrencyId,
                EarlyTerminatedBy = x.EarlyTerminatedBy,
                EarlyTerminatedAt = x.EarlyTerminatedAt,
                EarlyTerminatedReason = x.EarlyTerminatedReason,
                EarlyTerminatedApprovalBy = x.EarlyTerminatedApprovalBy,
                EarlyTerminatedApprovalAt = x.EarlyTerminatedApprovalAt,
                ContractTypeId = x.ContractTypeId,
                Supplier = new DTOSupplier { Name = x.Supplier.Name },
                ContractStatusColor = x.ContractStatus.BgColor,
                SupplierName = x.Supplier.Name,
                OwnedAreaName = x.Area_OwnedByAreaId != null ? (x.Area_OwnedByAreaId).Name : string.Empty,
                ManagedAreaName = x.Area_ManagedByAreaId != null ? (x.Area_ManagedByAreaId).Name : string.Empty,
                ContractTypeName = (x.ContractType != null ? x.ContractType.Title : string.Empty),
                ContractStatusName = (x.ContractStatus != null ? x.ContractStatus.Title : string.Empty)
            })

            : _ContractRepository.GetMany(x => 
                (x.Name.Contains(term) || 
                x.SupplierTaxId.Contains(term) ||
                x.Name.Contains(term) ||
                x.Comments.Contains(term) ||
                x.StartAt.ToString().Contains(term) ||
                x.EndsAt.ToString().Contains(term)) &&
                closedContractStatus.Contains(x.ContractStatus.Title))
                .Select(x => new DTOContract()
            {
                Id = x.Id,
                SupplierTaxId = x.SupplierTaxId,
                Name = x.Name,
                StartAt = x.StartAt,
                EndsAt = x.EndsAt,
                Comments = x.Comments,
                LastQa = x.LastQa,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                ParentId = x.ParentId,
                ContractStatusId = x.ContractStatusId,
                OwnedByAreaId = x.OwnedByAreaId,
                ManagedByAreaId = x.ManagedByAreaId,
                OriginalContractId = x.OriginalContractId,
                PreviousContractId = x.PreviousContractId,
                Investment = x.Investment,
                InitialMontlyInstallment = x.InitialMontlyInstallment,
                MonthlyInstallment = x.MonthlyInstallment,
                Amount = x.Amount,
                CurrencyId = x.CurrencyId,
                EarlyTerminatedBy = x.EarlyTerminatedBy,
                EarlyTerminatedAt = x.EarlyTerminatedAt,
                EarlyTerminatedReason = x.EarlyTerminatedReason,
                EarlyTerminatedApprovalBy = x.EarlyTerminatedApprovalBy,
                EarlyTerminatedApprovalAt = x.EarlyTerminatedApprovalAt,
                ContractTypeId = x.ContractTypeId,
                Supplier = new DTOSupplier { Name = x.Supplier.Name },
                ContractStatusColor = x.ContractStatus.BgColor,
                SupplierName = x.Supplier.Name,
                OwnedAreaName = x.Area_OwnedByAreaId != null ? (x.Area_OwnedByAreaId).Name : string.Empty,
                ManagedAreaName = x.Area_ManagedByAreaId != null ? (x.Area_ManagedByAreaId).Name : string.Empty,
                ContractTypeName = (x.ContractType != null ? x.ContractType.Title : string.Empty),
                ContractStatusName = (x.ContractStatus != null ? x.ContractStatus.Title : string.Empty)

                }));

            // Same sorting rule as the two searches above: named column if given, otherwise Active
            // then EndsAt.
            if (sortBy != "")
            {

                return ret.OrderBy(sortBy, sortDirection);
            }
            else
            {
                return ret.OrderBy(a => a.Active).ThenBy(n => n.EndsAt);
            }

        }

        /// <summary>
        /// Loads one contract and maps it with AutoMapper, then fills the two link arrays. If
        /// GetById yields null for an unknown id, reading its link collections throws a
        /// NullReferenceException.
        /// </summary>
        public DTOContract Get(int id)
        {
            var _Contract = _ContractRepository.GetById(id);

            var ret = Mapper.Map<DTOContract>(_Contract);

            // Ids are turned into strings, the same form that AddInstances and AddAreas parse back
            // on Edit. For example, links to instances 3 and 7 yield ["3", "7"].
            ret.itemsInstance = (from c in _Contract.ContractCrossInstance select c.InstanceId.ToString()).ToArray();
            ret.itemsArea = (from c in _Contract.ContractCrossArea select c.AreaId.ToString()).ToArray();

            return ret;
        }

        /// <summary>
        /// Creates a contract and its instance and area links inside one transaction, logging and
        /// rethrowing any failure.
        /// </summary>
        public void Add(DTOContract dtoContract)
        {
            try
            {
                var _Contract = new Contract();
                _Contract = Mapper.Map<Contract>(dtoContract);

                // Debug dump of the incoming DTO, taken before any write.
                _log.LogObjDebug(dtoContract);

                // If anything inside throws, tran.Complete is never reached, and disposing the
                // scope rolls back both commits below, provided the connection enlists in the
                // ambient transaction.
                using (var tran = new TransactionScope())
                {
                    //add contract
                    _ContractRepository.Add(_Contract);
                    // This first commit inserts the contract row, and the Id read right after it
                    // comes from that insert.
                    Save();

                    // A brand-new contract records itself as its own original contract. The change
                    // is only staged and is written by the second Save.
                    _Contract.OriginalContractId = _Contract.Id;
                    _ContractRepository.Update(_Contract);

                    //add cross
                    dtoContract.Id = _Contract.Id;
                    // These two calls read dtoContract.Id, which now holds the new contract's Id,
                    // so the link rows attach to this contract. They only stage rows, and the Save
                    // below commits them together with the OriginalContractId update.
                    AddInstances(dtoContract.itemsInstance, dtoContract);
                    AddAreas(dtoContract.itemsArea, dtoContract);
                    Save();

                    // Marks the scope as successful; the transaction commits when the using block
                    // disposes the scope.
                    tran.Complete();
                }
            }
            catch (Exception ex)
            {
                // Logs a message and then the exception. The bare throw rethrows it, so callers
                // see the original stack trace.
                _log.LogError(this.GetType(), "Error on Add Contract");

                _log.LogError(this.GetType(), ex);
                throw;
            }


        }

        /// <summary>
        /// Soft delete: the row stays in place, marked inactive, with who disabled it and when. If
        /// GetById returns null for an unknown id, the first assignment throws a
        /// NullReferenceException.
        /// </summary>
        public void Delete(int id, string user)
        {
            var _Contract = _ContractRepository.GetById(id);

            _Contract.Active = "N";
            _Contract.DisabledBy = user;
            // Uses local server time, the same clock used for CreatedAt on link rows.
            _Contract.DisabledAt = DateTime.Now;

            _ContractRepository.Update(_Contract);
            // No transaction scope is used here; this single commit is the only write.
            Save();
        }

        /// <summary>
        /// Overwrites a contract with the DTO contents and rebuilds its instance and area links.
        /// One Save inside a transaction commits all of it.
        /// </summary>
        public void Edit(DTOContract dtoContract)
        {
            try
            {
                var _Contract = new Contract();
                _Contract = Mapper.Map<Contract>(dtoContract);

                _log.LogObjDebug(dtoContract);

                // Inside the scope, the links are rebuilt first and the contract update is staged
                // next. The single Save commits all three sets of changes, and a failure before
                // Complete rolls them back. Any id missing from a DTO array loses its link, and a
                // null array removes every link of that kind.
                using (var tran = new TransactionScope())
                {
                    //add cross
                    AddInstances(dtoContract.itemsInstance, dtoContract);
                    AddAreas(dtoContract.itemsArea, dtoContract);


                    _ContractRepository.Update(_Contract);
                    Save();
                    tran.Complete();
                }
            }
            catch (Exception ex)
            {
                // Same logging pattern as Add: a message, then the exception, then a rethrow.
                _log.LogError(this.GetType(), "Error on Add Contract");

                _log.LogError(this.GetType(), ex);
                throw;
            }

        }

        /// <summary>
        /// Matches SupplierTaxId exactly. The ordering by Name is applied to the mapped DTOs, after
        /// AutoMapper has run.
        /// </summary>
        public IEnumerable<DTOContract> GetBySupplier(string supplierTaxId)
        {
            return Mapper.Map<IEnumerable<DTOContract>>(_ContractRepository.GetMany(x => x.SupplierTaxId.Equals(supplierTaxId))).OrderBy(o => o.Name);
        }

        /// <summary>
        /// Replaces the instance links of the contract whose Id is in dtoContract. It stages
        /// deletion of every existing link for that contract, then stages one new link per
        /// non-empty entry; nothing is written until the caller runs Save. For example, ["3", "",
        /// "7"] yields links to instances 3 and 7. Duplicates are not filtered, so ["3", "3"]
        /// stages two rows.
        /// </summary>
        public void AddInstances(string[] InstanceIds, DTOContract dtoContract)
        {

            try
            {
                // Deletion comes first so the array becomes the complete new set of links rather
                // than an addition to the old ones.
                _ContractCrossInstanceRepository.Delete(p => p.ContractId == dtoContract.Id);

                if (InstanceIds != null)
                {
                    foreach (var item in InstanceIds)
                    {
                        // Empty strings are skipped. int.Parse throws a FormatException on any
                        // other non-numeric text; the catch logs and rethrows it, so inside Add or
                        // Edit the transaction is rolled back.
                        if (item != "")
                        {
                            //add cross
                            var _ContractCross = new ContractCrossInstance();
                            _ContractCross.ContractId = dtoContract.Id;
                            _ContractCross.InstanceId = int.Parse(item);
                            // Link rows take their creator from the DTO's CreatedBy, on Edit as
                            // well as on Add.
                            _ContractCross.CreatedBy = dtoContract.CreatedBy;
                            _ContractCross.CreatedAt = DateTime.Now;

                            _ContractCrossInstanceRepository.Add(_ContractCross);

                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // MethodBase.GetCurrentMethod puts this method's name into the message, which is
                // logged before the exception itself.
                _log.LogError(this.GetType(), string.Format("Error on add cross Instance - {0}", MethodBase.GetCurrentMethod()));

                _log.LogError(this.GetType(), ex);
                throw;
            }
        }

        /// <summary>
        /// Applies the same replace logic as AddInstances to area links. It deletes every link for
        /// the contract, then adds one row per non-empty id, so ["2", "5"] gives areas 2 and 5.
        /// Committing is left to Save.
        /// </summary>
        public void AddAreas(string[] AreasIds, DTOContract dtoContract)
        {

            try
            {
                _ContractCrossAreaRepository.Delete(p => p.ContractId == dtoContract.Id);

                if (AreasIds != null)
                {
                    foreach (var item in AreasIds)
                    {
                        // Empty entries are skipped, and non-numeric ones make int.Parse throw,
                        // which is logged and rethrown below.
                        if (item != "")
                        {
                            //add cross
                            var _ContractCross = new ContractCrossArea();
                            _ContractCross.ContractId = dtoContract.Id;
                            _ContractCross.AreaId = int.Parse(item);
                            _ContractCross.CreatedBy = dtoContract.CreatedBy;
                            _ContractCross.CreatedAt = DateTime.Now;

                            _ContractCrossAreaRepository.Add(_ContractCross);

                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Names this method in the message, then logs the exception before rethrowing it.
                _log.LogError(this.GetType(), string.Format("Error on add Cross Area - {0}", MethodBase.GetCurrentMethod()));

                _log.LogError(this.GetType(), ex);
                throw;
            }
        }

        /// <summary>
        /// Commit point used by Add, Edit and Delete. AddInstances and AddAreas are public, so a
        /// caller using them directly must call Save for their changes to persist.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Status titles treated as closed by the open and closed searches, which compare a
        /// contract's status title against them for exact equality. A fresh list is built on every
        /// call.
        /// </summary>
        private List<string> GetContractStatusClosed()
        {
            return new List<string>() { "Archived", "Rejected", "Deleted", "Stopped" };
        }

    }
}
