/*
 * Serves prioritization items over a WCF service contract. Read methods filter item entities or
 * flattened repository rows, turn them into DTOPrioritizationItem objects with joined name lists
 * and display-order keys, and sort them; write methods map DTOs back to entities. Writes go
 * through repositories and are committed when Save commits the shared unit of work, so Add and
 * Edit queue the item change and its link-row changes inside one TransactionScope and commit them
 * together. ReprioritizeItems renumbers AreaPriority on the items themselves. The instance-owner
 * and committee variants leave items alone and write score rows, which the draft queries read back
 * as InstanceOwnerOrder and the Final* fields. Converting an item into a project is done by the
 * repository, and a notification email is then built from a downloaded template.
 */
using JALNETRA.Common.Email;
using JALNETRA.Common.Log;
using JALNETRA.Common.Security;
using JALNETRA.DataTransfer.Misc.Type;
using JALNETRA.DataTransfer.PrioritizationItem;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Activation;
using System.Text;
using System.Text.RegularExpressions;
using System.Transactions;
using ConfigSettings = JALNETRA.Common.ConfigSettings;
using System.Net;
using JALNETRA.Common;

namespace JALNETRA.Services
{
    /// <summary>
    /// AspNetCompatibilityRequirementsMode.Allowed lets WCF host the service whether or not ASP.NET
    /// compatibility mode is switched on. The unit of work and repositories are instance state, so
    /// changes queued on them by one call wait for a Save on that same instance.
    /// </summary>
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PrioritizationItemService : IPrioritizationItemService
    {
        #region Property
        /// <summary>
        /// Item repository: the source of all item reads here and the target of item inserts,
        /// updates and reprioritization changes.
        /// </summary>
        private readonly IPrioritizationItemRepository _PrioritizationItemRepository;
        /// <summary>
        /// Link-table repositories for instances, areas and projects; AddInstances, AddAreas and
        /// AddProjects delete and re-add their rows for one item id.
        /// </summary>
        private readonly IPrioritizationItemCrossInstanceRepository _PrioritizationItemCrossInstanceRepository;
        private readonly IPrioritizationItemCrossAreaRepository _PrioritizationItemCrossAreaRepository;
        private readonly IPrioritizationItemProjectRepository _PrioritizationItemProjectRepository;
        /// <summary>
        /// Score rows keyed by item and score kind (InstanceOwner or Committee); written only by
        /// the two score reprioritize methods and read back through item.PrioritizationItemScore in
        /// the draft queries.
        /// </summary>
        private readonly IPrioritizationItemScoreRepository _PrioritizationItemScoreRepository;
        /// <summary>
        /// _SystemUserRepository and _ProjectRepository are never injected; both constructors build
        /// them from a database factory, and only SendEmailToPrioritizationItem uses them.
        /// </summary>
        private readonly ISystemUserRepository _SystemUserRepository;
        private readonly IProjectRepository _ProjectRepository;
        /// <summary>
        /// Save commits this unit of work. Add, Edit, Delete and the three reprioritize methods
        /// each end with Save; AddInstances, AddAreas and AddProjects do not, and rely on their
        /// caller to commit.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// One logger per service instance; error paths log a message and then the exception, and
        /// debug calls hand whole DTOs or lists to LogObjDebug.
        /// </summary>
        private readonly LogManager _log = new LogManager();
        #endregion
        #region Constructor

        /// <summary>
        /// Injected constructor: the caller supplies five repositories and the unit of work. The
        /// project and system user repositories are created here from the factory that
        /// UnitOfWork.DatabaseFactoryOf returns for the given unit of work, so they use that
        /// factory rather than whichever factory backs the injected repositories.
        /// </summary>
        public PrioritizationItemService(IUnitOfWork unitOfWork,
           IPrioritizationItemRepository PrioritizationItemRepository,
           IPrioritizationItemCrossInstanceRepository PrioritizationItemCrossInstanceRepository,
           IPrioritizationItemProjectRepository PrioritizationItemProjectRepository,
           IPrioritizationItemCrossAreaRepository PrioritizationItemCrossAreaRepository,
           IPrioritizationItemScoreRepository PrioritizationItemScoreRepository
           )
        {
            _unitOfWork = unitOfWork;
            _PrioritizationItemRepository = PrioritizationItemRepository;
            _PrioritizationItemCrossInstanceRepository = PrioritizationItemCrossInstanceRepository;
            _PrioritizationItemCrossAreaRepository = PrioritizationItemCrossAreaRepository;
            _PrioritizationItemProjectRepository = PrioritizationItemProjectRepository;
            _PrioritizationItemScoreRepository = PrioritizationItemScoreRepository;
            IDatabaseFactory databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _ProjectRepository = new ProjectRepository(databaseFactory);
            _SystemUserRepository = new SystemUserRepository(databaseFactory);
        }

        /// <summary>
        /// Parameterless constructor: one new DatabaseFactory is handed to the unit of work and to
        /// all seven repositories, so every repository here is built on the same factory that Save
        /// commits through.
        /// </summary>
        public PrioritizationItemService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _PrioritizationItemRepository = new PrioritizationItemRepository(databaseFactory);
            _PrioritizationItemCrossInstanceRepository = new PrioritizationItemCrossInstanceRepository(databaseFactory);
            _PrioritizationItemCrossAreaRepository = new PrioritizationItemCrossAreaRepository(databaseFactory);
            _PrioritizationItemProjectRepository = new PrioritizationItemProjectRepository(databaseFactory);
            _PrioritizationItemScoreRepository = new PrioritizationItemScoreRepository(databaseFactory);
            _SystemUserRepository = new SystemUserRepository(databaseFactory);
            _ProjectRepository = new ProjectRepository(databaseFactory);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns only items whose parent prioritization has meeting status Approved, including
        /// disabled ones, which GetAllActive removes afterwards. The sort is criticity display
        /// order, then AreaPriority, then difficulty, type and status display order. Nothing runs
        /// until the result is enumerated, and each enumeration runs the query again.
        /// </summary>
        public IEnumerable<DTOPrioritizationItem> GetAll()
        {
            // Resource ids are joined with ';' and names with '; '. A resource whose type is
            // neither 1 nor 2 gets a null id from GetResourceId, and string.Join writes that as
            // empty text, so resources [user u1, supplier, user u2] give ResourceIds "u1;;u2".
            // ResourceChargeOfProjectNames keeps only resources whose IsInChargeOfProject is
            // exactly "Y". ProjectsName pairs each linked project as "id - title", while
            // itemsProject holds the ids alone, joined with "; ".
            var model = _PrioritizationItemRepository.GetMany(x => 
            x.Prioritization_PrioritizationId.MeetingStatusId == (int)EnumMeetingStatus.Approved)
                .Select(x => new DTOPrioritizationItem
                {
                    Id = x.Id,
                    PrioritizationId = x.PrioritizationId,
                    ProjectCriticityId = x.ProjectCriticityId,
                    ProjectDifficultyId = x.ProjectDifficultyId,
                    ProjectStatusId = x.ProjectStatusId,
                    ProjectTypeId = x.ProjectTypeId,
                    Title = x.Title,
                    Description = x.Description,
                    Perpetual = x.Perpetual,
                    AreaPriority = x.AreaPriority,
                    Target = x.Target,
                    ClosedBy = x.ClosedBy,
                    ClosedDate = x.ClosedDate,
                    EstimatedLossAmount = x.EstimatedLossAmount,
                    NotifyRiskControl = x.NotifyRiskControl,
                    RiskControlAcknowledge = x.RiskControlAcknowledge,
                    CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt,
                    DisabledBy = x.DisabledBy,
                    DisabledAt = x.DisabledAt,
                    OriginalPItemId = x.OriginalPItemId,
                    LastPItemId = x.LastPItemId,
                    PrioritizationScope = x.Prioritization_PrioritizationId.Scope,

                    ProjectCriticityName = x.ProjectCriticity.Acronym,
                    ProjectCriticityColor = x.ProjectCriticity.BgColor,

                    ProjectDifficultyName = x.ProjectDifficulty.Acronym,

                    ProjectStatusName = x.ProjectStatus.Title,
                    ProjectStatusColor = x.ProjectStatus.BgColor,

                    ProjectTypeName = x.ProjectType.Title,
                    ProjectTypeColor = x.ProjectType.BgColor,

                    InstanceNames = string.Join("; ", x.PrioritizationItemCrossInstance.Select(c => c.Instance.Name)),
                    ResourceIds = x.PrioritizationItemResource == null ? "" : string.Join(";", x.PrioritizationItemResource.Select(c => GetResourceId(c))),
                    ResourceChargeOfProjectNames = x.PrioritizationItemResource == null ? "" : string.Join(";", x.PrioritizationItemResource.Where(r => r.IsInChargeOfProject == "Y").Select(c => GetResourceName(c))),
                    ResourceNames = (x.PrioritizationItemResource == null ? "" : string.Join("; ", x.PrioritizationItemResource.Select(c => GetResourceName(c)))),
                    ProjectsName = string.Join("; ", x.PrioritizationItemProject.Select(c => c.Project.Id.ToString() + " - " + c.Project.Title.ToString())),
                    itemsProject = string.Join("; ", x.PrioritizationItemProject.Select(c => c.Project.Id.ToString()))
                    ,
                    ProjectCriticityDisplayOrder = x.ProjectCriticity.DisplayOrder,
                    ProjectDifficultyDisplayOrder = x.ProjectDifficulty.DisplayOrder,
                    ProjectTypeDisplayOrder = x.ProjectType.DisplayOrder,
                    ProjectStatusDisplayOrder = x.ProjectStatus.DisplayOrder
                }).OrderBy(x => x.ProjectCriticityDisplayOrder).ThenBy(x => x.AreaPriority).ThenBy(x => x.ProjectDifficultyDisplayOrder)
                .ThenBy(x => x.ProjectTypeDisplayOrder).ThenBy(x => x.ProjectStatusDisplayOrder);

            return model;
        }

        /// <summary>
        /// As GetAll, leaving out items disabled by Delete, which only sets DisabledAt.
        /// </summary>
        public IEnumerable<DTOPrioritizationItem> GetAllActive()
        {
            // Where keeps the order GetAll produced. The DisabledAt test runs on each finished
            // DTO, so disabled items are still fetched and projected before being dropped.
            return GetAll().Where(x => x.DisabledAt == null);
        }

        /// <summary>
        /// A null or empty resourceId returns every approved item; otherwise only approved items
        /// with at least one resource row whose ResourceId equals it exactly. Unlike GetAll, the
        /// DTOs also carry AreaDemandName and InstanceOwnerOrder, and the sort puts
        /// InstanceOwnerOrder between AreaPriority and the difficulty order.
        /// </summary>
        public IEnumerable<DTOPrioritizationItem> GetByResourceId(string resourceId)
        {
            // InstanceOwnerOrder is the NewPriority of the first score row whose
            // PrioritizationScoreId is InstanceOwner, or null when the item has no score rows or
            // none of that kind. The default comparer for int? puts null before any value. So when
            // criticity order and AreaPriority tie, an item the instance owner never ranked sorts
            // ahead of one ranked 1.
            var model = (string.IsNullOrEmpty(resourceId)
                ? _PrioritizationItemRepository.GetMany(p => p.Prioritization_PrioritizationId.MeetingStatusId == (int)EnumMeetingStatus.Approved)
                : _PrioritizationItemRepository.GetMany(p => p.Prioritization_PrioritizationId.MeetingStatusId == (int)EnumMeetingStatus.Approved &&
                    p.PrioritizationItemResource.Any(x => x.ResourceId == resourceId)))
                .Select(x => new DTOPrioritizationItem
                {
                    Id = x.Id,
                    PrioritizationId = x.PrioritizationId,
                    ProjectCriticityId = x.ProjectCriticityId,
                    ProjectDifficultyId = x.ProjectDifficultyId,
                    ProjectStatusId = x.ProjectStatusId,
                    ProjectTypeId = x.ProjectTypeId,
                    Title = x.Title,
                    Description = x.Description,
                    Perpetual = x.Perpetual,
                    AreaPriority = x.AreaPriority,
                    Target = x.Target,
                    ClosedBy = x.ClosedBy,
                    ClosedDate = x.ClosedDate,
                    EstimatedLossAmount = x.EstimatedLossAmount,
                    NotifyRiskControl = x.NotifyRiskControl,
                    RiskControlAcknowledge = x.RiskControlAcknowledge,
                    CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt,
                    DisabledBy = x.DisabledBy,
                    DisabledAt = x.DisabledAt,
                    OriginalPItemId = x.OriginalPItemId,
                    LastPItemId = x.LastPItemId,
                    PrioritizationScope = x.Prioritization_PrioritizationId.Scope,

                    ProjectCriticityName = x.ProjectCriticity.Acronym,
                    ProjectCriticityColor = x.ProjectCriticity.BgColor,

                    ProjectDifficultyName = x.ProjectDifficulty.Acronym,

                    ProjectStatusName = x.ProjectStatus.Title,
                    ProjectStatusColor = x.ProjectStatus.BgColor,

                    ProjectTypeName = x.ProjectType.Title,
                    ProjectTypeColor = x.ProjectType.BgColor,

                    InstanceNames = string.Join("; ", x.PrioritizationItemCrossInstance.Select(c => c.Instance.Name)),
                    ResourceIds = x.PrioritizationItemResource == null ? "" : string.Join(";", x.PrioritizationItemResource.Select(c => GetResourceId(c))),
                    ResourceChargeOfProjectNames = x.PrioritizationItemResource == null ? "" : string.Join(";", x.PrioritizationItemResource.Where(r => r.IsInChargeOfProject == "Y").Select(c => GetResourceName(c))),
                    ResourceNames = (x.PrioritizationItemResource == null ? "" : string.Join("; ", x.PrioritizationItemResource.Select(c => GetResourceName(c)))),
                    ProjectsName = string.Join("; ", x.PrioritizationItemProject.Select(c => c.Project.Id.ToString() + " - " + c.Project.Title.ToString())),
                    itemsProject = string.Join("; ", x.PrioritizationItemProject.Select(c => c.Project.Id.ToString()))
                    ,
                    ProjectCriticityDisplayOrder = x.ProjectCriticity.DisplayOrder,
                    ProjectDifficultyDisplayOrder = x.ProjectDifficulty.DisplayOrder,
                    ProjectTypeDisplayOrder = x.ProjectType.DisplayOrder,
                    ProjectStatusDisplayOrder = x.ProjectStatus.DisplayOrder,
                    AreaDemandName = x.Prioritization_PrioritizationId.Area.Name,

                    // Instance Owner
                    InstanceOwnerOrder = x.PrioritizationItemScore != null && x.PrioritizationItemScore.Count > 0 ? x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.InstanceOwner).Count()>0?
                        x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.InstanceOwner).FirstOrDefault().NewPriority
                        : default(int?):default(int?)

                }).OrderBy(x => x.ProjectCriticityDisplayOrder).ThenBy(x => x.AreaPriority).ThenBy(x => x.InstanceOwnerOrder)
                .ThenBy(x => x.ProjectDifficultyDisplayOrder).ThenBy(x => x.ProjectTypeDisplayOrder).ThenBy(x => x.ProjectStatusDisplayOrder);

            return model;
        }

        /// <summary>
        /// instance must be integer text: int.Parse throws FormatException on other text and
        /// ArgumentNullException on null, before any query runs. The rows come from
        /// GetDraftItemsByInstance already flattened, so lookup names, colours and display orders
        /// are copied as given rather than read through navigation properties.
        /// </summary>
        public IEnumerable<DTOPrioritizationItem> GetDraftItemsByInstance(string instance)
        {
            var inst = int.Parse(instance);

            // Only Resources is tested for null. InstanceNames, ProjectsName and itemsProject are
            // each passed to Select and joined with "; ", so they must be non-null on every row.
            // InstanceOwnerOrder comes from the score rows exactly as in GetByResourceId, and the
            // sort keys are the same as there.
            var model = _PrioritizationItemRepository.GetDraftItemsByInstance(inst)
                .Select(x => new DTOPrioritizationItem
                {
                    Id = x.Id,
                    PrioritizationId = x.PrioritizationId,
                    ProjectCriticityId = x.ProjectCriticityId,
                    ProjectDifficultyId = x.ProjectDifficultyId,
                    ProjectStatusId = x.ProjectStatusId,
                    ProjectTypeId = x.ProjectTypeId,
                    Title = x.Title,
                    Description = x.Description,
                    Perpetual = x.Perpetual,
                    AreaPriority = x.AreaPriority,
                    Target = x.Target,
                    ClosedBy = x.ClosedBy,
                    ClosedDate = x.ClosedDate,
                    EstimatedLossAmount = x.EstimatedLossAmount,
                    NotifyRiskControl = x.NotifyRiskControl,
                    RiskControlAcknowledge = x.RiskControlAcknowledge,
                    CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt,
                    DisabledBy = x.DisabledBy,
                    DisabledAt = x.DisabledAt,
                    OriginalPItemId = x.OriginalPItemId,
                    LastPItemId = x.LastPItemId,
                    PrioritizationScope = x.PrioritizationScope,

                    ProjectCriticityName = x.ProjectCriticityName,
                    ProjectCriticityColor = x.ProjectCriticityColor,

                    ProjectDifficultyName = x.ProjectDifficultyName,

                    ProjectStatusName = x.ProjectStatusName,
                    ProjectStatusColor = x.ProjectStatusColor,

                    ProjectTypeName = x.ProjectTypeName,
                    ProjectTypeColor = x.ProjectTypeColor,

                    InstanceNames = string.Join("; ", x.InstanceNames.Select(c => c)),
                    ResourceIds = x.Resources == null ? "" : string.Join(";", x.Resources.Select(c => GetResourceId(c))),
                    ResourceChargeOfProjectNames = x.Resources == null ? "" : string.Join(";", x.Resources.Where(r => r.IsInChargeOfProject == "Y").Select(c => GetResourceName(c))),
                    ResourceNames = (x.Resources == null ? "" : string.Join("; ", x.Resources.Select(c => GetResourceName(c)))),
                    ProjectsName = string.Join("; ", x.ProjectsName.Select(c => c)),
                    itemsProject = string.Join("; ", x.itemsProject.Select(c => c))
                    ,
                    ProjectCriticityDisplayOrder = x.ProjectCriticityDisplayOrder,
                    ProjectDifficultyDisplayOrder = x.ProjectDifficultyDisplayOrder,
                    ProjectTypeDisplayOrder = x.ProjectTypeDisplayOrder,
                    ProjectStatusDisplayOrder = x.ProjectStatusDisplayOrder,
                    AreaDemandName = x.AreaDemandName,

                     // Instance Owner
                    InstanceOwnerOrder = x.PrioritizationItemScore != null && x.PrioritizationItemScore.Count > 0 ? x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.InstanceOwner).Count()>0?
                        x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.InstanceOwner).FirstOrDefault().NewPriority
                        : default(int?):default(int?)


                }).OrderBy(x => x.ProjectCriticityDisplayOrder).ThenBy(x => x.AreaPriority).ThenBy(x => x.InstanceOwnerOrder)
                .ThenBy(x => x.ProjectDifficultyDisplayOrder).ThenBy(x => x.ProjectTypeDisplayOrder).ThenBy(x => x.ProjectStatusDisplayOrder);

            return model;
        }

        /// <summary>
        /// Uses the same projection and sort as GetDraftItemsByInstance. A null or empty term calls
        /// the one-argument repository overload; any other term goes to the two-argument overload,
        /// which does the matching. int.Parse on instance runs first and throws on text that is not
        /// an integer.
        /// </summary>
        public IEnumerable<DTOPrioritizationItem> GetDraftItemsByTermAndInstance(string instance, string term)
        {
            var inst = int.Parse(instance);

            var model = (string.IsNullOrEmpty(term) ? _PrioritizationItemRepository.GetDraftItemsByInstance(inst) : _PrioritizationItemRepository.GetDraftItemsByInstance(inst, term))
                .Select(x => new DTOPrioritizationItem
                {
                    Id = x.Id,
                    PrioritizationId = x.PrioritizationId,
                    ProjectCriticityId = x.ProjectCriticityId,
                    ProjectDifficultyId = x.ProjectDifficultyId,
                    ProjectStatusId = x.ProjectStatusId,
                    ProjectTypeId = x.ProjectTypeId,
                    Title = x.Title,
                    Description = x.Description,
                    Perpetual = x.Perpetual,
                    AreaPriority = x.AreaPriority,
                    Target = x.Target,
                    ClosedBy = x.ClosedBy,
                    ClosedDate = x.ClosedDate,
                    EstimatedLossAmount = x.EstimatedLossAmount,
                    NotifyRiskControl = x.NotifyRiskControl,
                    RiskControlAcknowledge = x.RiskControlAcknowledge,
                    CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt,
                    DisabledBy = x.DisabledBy,
                    DisabledAt = x.DisabledAt,
                    OriginalPItemId = x.OriginalPItemId,
                    LastPItemId = x.LastPItemId,
                    PrioritizationScope = x.PrioritizationScope,

                    ProjectCriticityName = x.ProjectCriticityName,
                    ProjectCriticityColor = x.ProjectCriticityColor,

                    ProjectDifficultyName = x.ProjectDifficultyName,

                    ProjectStatusName = x.ProjectStatusName,
                    ProjectStatusColor = x.ProjectStatusColor,

                    ProjectTypeName = x.ProjectTypeName,
                    ProjectTypeColor = x.ProjectTypeColor,

                    InstanceNames = string.Join("; ", x.InstanceNames.Select(c => c)),
                    ResourceIds = x.Resources == null ? "" : string.Join(";", x.Resources.Select(c => GetResourceId(c))),
                    ResourceChargeOfProjectNames = x.Resources == null ? "" : string.Join(";", x.Resources.Where(r => r.IsInChargeOfProject == "Y").Select(c => GetResourceName(c))),
                    ResourceNames = (x.Resources == null ? "" : string.Join("; ", x.Resources.Select(c => GetResourceName(c)))),
                    ProjectsName = string.Join("; ", x.ProjectsName.Select(c => c)),
                    itemsProject = string.Join("; ", x.itemsProject.Select(c => c))
                    ,
                    ProjectCriticityDisplayOrder = x.ProjectCriticityDisplayOrder,
                    ProjectDifficultyDisplayOrder = x.ProjectDifficultyDisplayOrder,
                    ProjectTypeDisplayOrder = x.ProjectTypeDisplayOrder,
                    ProjectStatusDisplayOrder = x.ProjectStatusDisplayOrder,
                    AreaDemandName = x.AreaDemandName,

                     // Instance Owner
                    InstanceOwnerOrder = x.PrioritizationItemScore != null && x.PrioritizationItemScore.Count > 0 ? x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.InstanceOwner).Count()>0?
                        x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.InstanceOwner).FirstOrDefault().NewPriority
                        : default(int?):default(int?)

                }).OrderBy(x => x.ProjectCriticityDisplayOrder).ThenBy(x => x.AreaPriority).ThenBy(x => x.InstanceOwnerOrder)
                .ThenBy(x => x.ProjectDifficultyDisplayOrder).ThenBy(x => x.ProjectTypeDisplayOrder).ThenBy(x => x.ProjectStatusDisplayOrder);

            return model;
        }

        /// <summary>
        /// Committee view of the draft rows from GetDraftItemsCommiteeByInstance. Besides the
        /// fields and InstanceOwnerOrder shared with the other draft queries, it fills
        /// FinalCriticityId, FinalCriticityOrder, FinalCriticityName, FinalCriticityColor and
        /// FinalPriorityOrder. They come from the first committee score row when one exists, and
        /// from the row's own criticity and AreaPriority otherwise.
        /// </summary>
        public IEnumerable<DTOPrioritizationItem> GetDraftItemsByInstanceCommittee(string instance)
        {
            var inst = int.Parse(instance);

            // Worked case: an item stored with criticity display order 2 and AreaPriority 3 sorts
            // as (2, 3) when it has no committee row. If its committee row points to a criticity
            // with display order 1 and has NewPriority 2, it sorts as (1, 2). A committee row
            // whose NewPriority is null gives FinalPriorityOrder 0, which sorts ahead of priority
            // 1. Ties fall through to InstanceOwnerOrder and then to the difficulty, type and
            // status display orders.
            var model = _PrioritizationItemRepository.GetDraftItemsCommiteeByInstance(inst)
                .Select(x => new DTOPrioritizationItem
                {
                    Id = x.Id,
                    PrioritizationId = x.PrioritizationId,
                    ProjectCriticityId = x.ProjectCriticityId,
                    ProjectDifficultyId = x.ProjectDifficultyId,
                    ProjectStatusId = x.ProjectStatusId,
                    ProjectTypeId = x.ProjectTypeId,
                    Title = x.Title,
                    Description = x.Description,
                    Perpetual = x.Perpetual,
                    AreaPriority = x.AreaPriority,
                    Target = x.Target,
                    ClosedBy = x.ClosedBy,
                    ClosedDate = x.ClosedDate,
                    EstimatedLossAmount = x.EstimatedLossAmount,
                    NotifyRiskControl = x.NotifyRiskControl,
                    RiskControlAcknowledge = x.RiskControlAcknowledge,
                    CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt,
                    DisabledBy = x.DisabledBy,
                    DisabledAt = x.DisabledAt,
                    OriginalPItemId = x.OriginalPItemId,
                    LastPItemId = x.LastPItemId,
                    PrioritizationScope = x.PrioritizationScope,

                    ProjectCriticityName = x.ProjectCriticityName,
                    ProjectCriticityColor = x.ProjectCriticityColor,

                    ProjectDifficultyName = x.ProjectDifficultyName,

                    ProjectStatusName = x.ProjectStatusName,
                    ProjectStatusColor = x.ProjectStatusColor,

                    ProjectTypeName = x.ProjectTypeName,
                    ProjectTypeColor = x.ProjectTypeColor,

                    InstanceNames = string.Join("; ", x.InstanceNames.Select(c => c)),
                    ResourceIds = x.Resources == null ? "" : string.Join(";", x.Resources.Select(c => GetResourceId(c))),
                    ResourceChargeOfProjectNames = x.Resources == null ? "" : string.Join(";", x.Resources.Where(r => r.IsInChargeOfProject == "Y").Select(c => GetResourceName(c))),
                    ResourceNames = (x.Resources == null ? "" : string.Join("; ", x.Resources.Select(c => GetResourceName(c)))),
                    ProjectsName = string.Join("; ", x.ProjectsName.Select(c => c)),
                    itemsProject = string.Join("; ", x.itemsProject.Select(c => c))
                    ,
                    ProjectCriticityDisplayOrder = x.ProjectCriticityDisplayOrder,
                    ProjectDifficultyDisplayOrder = x.ProjectDifficultyDisplayOrder,
                    ProjectTypeDisplayOrder = x.ProjectTypeDisplayOrder,
                    ProjectStatusDisplayOrder = x.ProjectStatusDisplayOrder,
                    AreaDemandName = x.AreaDemandName,

                     // Instance Owner
                    InstanceOwnerOrder = x.PrioritizationItemScore != null && x.PrioritizationItemScore.Count > 0 ? x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.InstanceOwner).Count()>0?
                        x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.InstanceOwner).FirstOrDefault().NewPriority
                        : default(int?):default(int?),

                     // Committee
                    FinalCriticityId = x.PrioritizationItemScore != null && x.PrioritizationItemScore.Count > 0 ? 
                        x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.Committee).Count()>0?
                            x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.Committee).FirstOrDefault().ProjectCriticity.Id
                        : x.ProjectCriticityId:x.ProjectCriticityId,
                    FinalCriticityOrder = x.PrioritizationItemScore != null && x.PrioritizationItemScore.Count > 0 ? 
                        x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.Committee).Count()>0?
                            x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.Committee).FirstOrDefault().ProjectCriticity.DisplayOrder
                        : x.ProjectCriticityDisplayOrder:x.ProjectCriticityDisplayOrder,
                    FinalPriorityOrder = x.PrioritizationItemScore != null && x.PrioritizationItemScore.Count > 0 ? 
                        x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.Committee).Count()>0?
                            x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.Committee).FirstOrDefault().NewPriority??0
                        : x.AreaPriority:x.AreaPriority,
                    FinalCriticityName = x.PrioritizationItemScore != null && x.PrioritizationItemScore.Count > 0 ? 
                        x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.Committee).Count()>0?
                            x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.Committee).FirstOrDefault().ProjectCriticity.Acronym
                        : x.ProjectCriticityName:x.ProjectCriticityName,
                    FinalCriticityColor= x.PrioritizationItemScore != null && x.PrioritizationItemScore.Count > 0 ? 
                        x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.Committee).Count()>0?
                            x.PrioritizationItemScore.Where(p=>p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.Committee).FirstOrDefault().ProjectCriticity.BgColor
                        : x.ProjectCriticityColor:x.ProjectCriticityColor

                }).OrderBy(x => x.FinalCriticityOrder).ThenBy(x => x.FinalPriorityOrder).ThenBy(x => x.InstanceOwnerOrder)
                .ThenBy(x => x.ProjectDifficultyDisplayOrder).ThenBy(x => x.ProjectTypeDisplayOrder).ThenBy(x => x.ProjectStatusDisplayOrder);

            return model;
        }

        /// <summary>
        /// Searches within one prioritization. Both instance and prioritizationId go through
        /// int.Parse, so each must be integer text. Unlike GetAll there is no meeting-status filter
        /// and disabled items are included; the projection and sort match GetAll.
        /// </summary>
        public IEnumerable<DTOPrioritizationItem> GetByTerm(string term, string sortBy, bool sortDirection, string instance, string prioritizationId)
        {
            int inst = int.Parse(instance);
            int PrioritizationId = int.Parse(prioritizationId);

            // A null or empty term returns every item of the prioritization. Otherwise an item
            // matches when term appears in any listed field, and numeric fields are compared as
            // text: term "1" matches AreaPriority 1, 10 or 21, and any Target or
            // EstimatedLossAmount whose text contains a 1. Criticity and difficulty are matched on
            // Title even though the DTO shows their Acronym. The prioritization id test applies to
            // every match.
            var model = (string.IsNullOrEmpty(term)
                ? _PrioritizationItemRepository.GetMany(x => x.PrioritizationId == PrioritizationId)
                : _PrioritizationItemRepository.GetMany(x =>
                       (x.ProjectCriticity.Title.Contains(term)
                     || x.AreaPriority.ToString().Contains(term)
                     || x.ProjectDifficulty.Title.Contains(term)
                     || x.ProjectType.Title.Contains(term)
                     || x.ProjectStatus.Title.Contains(term)
                     || x.Description.Contains(term)
                     || x.Perpetual.Contains(term)
                     || x.Target.ToString().Contains(term)
                     || x.EstimatedLossAmount.ToString().Contains(term)) && x.PrioritizationId == PrioritizationId))
                .Select(x => new DTOPrioritizationItem
                {
                    Id = x.Id,
                    PrioritizationId = x.PrioritizationId,
                    ProjectCriticityId = x.ProjectCriticityId,
                    ProjectDifficultyId = x.ProjectDifficultyId,
                    ProjectStatusId = x.ProjectStatusId,
                    ProjectTypeId = x.ProjectTypeId,
                    Title = x.Title,
                    Description = x.Description,
                    Perpetual = x.Perpetual,
                    AreaPriority = x.AreaPriority,
                    Target = x.Target,
                    ClosedBy = x.ClosedBy,
                    ClosedDate = x.ClosedDate,
                    EstimatedLossAmount = x.EstimatedLossAmount,
                    NotifyRiskControl = x.NotifyRiskControl,
                    RiskControlAcknowledge = x.RiskControlAcknowledge,
                    CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt,
                    DisabledBy = x.DisabledBy,
                    DisabledAt = x.DisabledAt,
                    OriginalPItemId = x.OriginalPItemId,
                    LastPItemId = x.LastPItemId,
                    PrioritizationScope = x.Prioritization_PrioritizationId.Scope,

                    ProjectCriticityName = x.ProjectCriticity.Acronym,
                    ProjectCriticityColor = x.ProjectCriticity.BgColor,

                    ProjectDifficultyName = x.ProjectDifficulty.Acronym,

                    ProjectStatusName = x.ProjectStatus.Title,
                    ProjectStatusColor = x.ProjectStatus.BgColor,

                    ProjectTypeName = x.ProjectType.Title,
                    ProjectTypeColor = x.ProjectType.BgColor,

                    InstanceNames = string.Join("; ", x.PrioritizationItemCrossInstance.Select(c => c.Instance.Name)),
                    ResourceIds = x.PrioritizationItemResource == null ? "" : string.Join(";", x.PrioritizationItemResource.Select(c => GetResourceId(c))),
                    ResourceChargeOfProjectNames = x.PrioritizationItemResource == null ? "" : string.Join(";", x.PrioritizationItemResource.Where(r => r.IsInChargeOfProject == "Y").Select(c => GetResourceName(c))),
                    ResourceNames = x.PrioritizationItemResource == null ? "" : string.Join("; ", x.PrioritizationItemResource.Select(c => GetResourceName(c))),
                    itemsProject = string.Join("; ", x.PrioritizationItemProject.Select(c => c.Project.Id.ToString())),
                    ProjectsName = string.Join("; ", x.PrioritizationItemProject.Select(c => c.Project.Id.ToString() + " - " + c.Project.Title.ToString()))
                    ,
                    ProjectCriticityDisplayOrder = x.ProjectCriticity.DisplayOrder,
                    ProjectDifficultyDisplayOrder = x.ProjectDifficulty.DisplayOrder,
                    ProjectTypeDisplayOrder = x.ProjectType.DisplayOrder,
                    ProjectStatusDisplayOrder = x.ProjectStatus.DisplayOrder
                }).OrderBy(x => x.ProjectCriticityDisplayOrder).ThenBy(x => x.AreaPriority).ThenBy(x => x.ProjectDifficultyDisplayOrder)
                .ThenBy(x => x.ProjectTypeDisplayOrder).ThenBy(x => x.ProjectStatusDisplayOrder);

            return model;
        }

        /// <summary>
        /// Loads one item by id with no status filter, so draft, approved and disabled items all
        /// come back. Unlike the list queries, it fills itemsInstance and itemsArea as id arrays
        /// and shows the difficulty Title rather than its Acronym. It joins itemsProject with ';'
        /// and no space, the form AddProjects splits on. AreaDemandName, InstanceOwnerOrder and the
        /// Final* fields stay at their defaults.
        /// </summary>
        public DTOPrioritizationItem Get(int id)
        {
            var x = _PrioritizationItemRepository.GetById(id);

            var model = new DTOPrioritizationItem
            {
                Title = x.Title,
                AreaPriority = x.AreaPriority,
                ClosedBy = x.ClosedBy,
                ClosedDate = x.ClosedDate,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                EstimatedLossAmount = x.EstimatedLossAmount,
                Id = x.Id,
                LastPItemId = x.LastPItemId,
                NotifyRiskControl = x.NotifyRiskControl,
                OriginalPItemId = x.OriginalPItemId,
                Perpetual = x.Perpetual,
                PrioritizationId = x.PrioritizationId,
                Target = x.Target,
                ProjectCriticityColor = x.ProjectCriticity.BgColor,
                ProjectCriticityDisplayOrder = x.ProjectCriticity.DisplayOrder,
                ProjectCriticityId = x.ProjectCriticityId,
                ProjectCriticityName = x.ProjectCriticity.Acronym,
                ProjectDifficultyDisplayOrder = x.ProjectDifficulty.DisplayOrder,
                ProjectDifficultyId = x.ProjectDifficultyId,
                ProjectDifficultyName = x.ProjectDifficulty.Title,
                ProjectStatusColor = x.ProjectStatus.BgColor,
                ProjectStatusDisplayOrder = x.ProjectStatus.DisplayOrder,
                ProjectStatusId = x.ProjectStatusId,
                ProjectStatusName = x.ProjectStatus.Title,
                ProjectTypeDisplayOrder = x.ProjectType.DisplayOrder,
                ProjectTypeId = x.ProjectTypeId,
                ProjectTypeName = x.ProjectType.Title,
                ProjectTypeColor = x.ProjectType.BgColor,
                RiskControlAcknowledge = x.RiskControlAcknowledge,
                itemsInstance = x.PrioritizationItemCrossInstance.Select(c => c.InstanceId.ToString()).ToArray(),
                itemsArea = x.PrioritizationItemCrossArea.Select(c => c.AreaId.ToString()).ToArray(),
                itemsProject = string.Join(";", x.PrioritizationItemProject.Select(c => c.ProjectId.ToString())),
                InstanceNames = string.Join("; ", x.PrioritizationItemCrossInstance.Select(c => c.Instance.Name)),
                ResourceIds = x.PrioritizationItemResource == null ? "" : string.Join(";", x.PrioritizationItemResource.Select(c => GetResourceId(c))),
                ResourceChargeOfProjectNames = x.PrioritizationItemResource == null ? "" : string.Join(";", x.PrioritizationItemResource.Where(r => r.IsInChargeOfProject == "Y").Select(c => GetResourceName(c))),
                ResourceNames = (x.PrioritizationItemResource == null ? "" : string.Join("; ", x.PrioritizationItemResource.Select(c => GetResourceName(c)))),
                ProjectsName = string.Join("; ", x.PrioritizationItemProject.Select(c => c.Project.Id.ToString() + " - " + c.Project.Title.ToString())),
                PrioritizationScope = x.Prioritization_PrioritizationId.Scope
            };

            return model;
        }

        /// <summary>
        /// Creates an item and its links and returns the new id. Any AreaPriority in the DTO is
        /// replaced: the item goes last among items of the same prioritization and criticity. If
        /// those items hold AreaPriority 1, 2 and 5, the new one gets 6; if there are none, it gets
        /// 1. Disabled items count too, since the lookup has no status filter.
        /// </summary>
        public int Add(DTOPrioritizationItem dtoPrioritizationItem)
        {
            try
            {
                var entity = new PrioritizationItem();
                // AutoMapper builds the entity and replaces the instance created on the line
                // above; which fields carry over depends on the map configured for
                // DTOPrioritizationItem.
                entity = AutoMapper.Mapper.Map<PrioritizationItem>(dtoPrioritizationItem);

                _log.LogObjDebug(dtoPrioritizationItem);

                var index = 1;
                var rows = _PrioritizationItemRepository.GetMany(x => x.PrioritizationId == entity.PrioritizationId && x.ProjectCriticityId == entity.ProjectCriticityId);

                // Only the highest AreaPriority is needed, so the rows are ordered descending and
                // the first is taken; gaps such as 1, 2, 5 are kept, not closed.
                var orderList = rows.OrderByDescending(x => x.AreaPriority);
                var item = orderList.FirstOrDefault();

                if (item != null)
                {
                    index = item.AreaPriority + 1;
                }

                entity.AreaPriority = index;

                // The work inside the scope commits only when Complete is reached. If any step
                // throws, the scope is disposed without Complete, so whatever enlisted in it rolls
                // back, and the catch below logs and rethrows.
                using (var scope = new TransactionScope())
                {
                    _PrioritizationItemRepository.Add(entity);
                    // The first Save gives the entity its database id, which OriginalPItemId and
                    // the link rows need.
                    Save();
                    // A new item is its own original; the Update and second Save below write this
                    // value.
                    entity.OriginalPItemId = entity.Id;

                    // The link rows use dtoPrioritizationItem.Id, set here to the id the new
                    // entity received on save.
                    dtoPrioritizationItem.Id = entity.Id;
                    // Each helper first deletes existing links for the id, which finds none for a
                    // new item, then adds one row per non-empty entry; a null list adds nothing.
                    AddInstances(dtoPrioritizationItem.itemsInstance, dtoPrioritizationItem);
                    AddAreas(dtoPrioritizationItem.itemsArea, dtoPrioritizationItem);
                    AddProjects(dtoPrioritizationItem.itemsProject, dtoPrioritizationItem);
                    _PrioritizationItemRepository.Update(entity);
                    Save();
                    // Complete comes after the second Save, so a failure in either Save leaves the
                    // scope uncompleted.
                    scope.Complete();
                }
                return entity.Id;
            }
            catch (Exception ex)
            {
                _log.LogError(GetType(), "Error on Add Demand/Prioritization");
                _log.LogError(GetType(), ex);
                // throw; rethrows the original exception with its stack trace after both log
                // entries are written.
                throw;
            }
        }

        /// <summary>
        /// Soft delete: the row stays in the table, status is set to Deleted, and the user and time
        /// are recorded.
        /// </summary>
        public void Delete(int id, string user)
        {
            // Only the item row changes; its instance, area, project and score rows are left in
            // place.
            var PrioritizationItem = _PrioritizationItemRepository.GetById(id);
            PrioritizationItem.ProjectStatusId = (int)Domain.Enums.ProjectStatus.DELETED;
            PrioritizationItem.DisabledBy = user;
            // DateTime.Now records server local time. GetAllActive excludes the item by this
            // field, not by ProjectStatusId, while GetAll still returns it.
            PrioritizationItem.DisabledAt = DateTime.Now;
            _PrioritizationItemRepository.Update(PrioritizationItem);
            // No TransactionScope here; the one Save commits the single update.
            Save();
        }

        /// <summary>
        /// Replaces an existing item from the DTO. Unlike Add, nothing here recomputes AreaPriority
        /// or OriginalPItemId; they are whatever the mapping takes from the DTO.
        /// dtoPrioritizationItem.Id must already hold the item's id, because the link helpers key
        /// their deletes and inserts on it.
        /// </summary>
        public void Edit(DTOPrioritizationItem dtoPrioritizationItem)
        {
            try
            {
                var entity = new PrioritizationItem();
                entity = AutoMapper.Mapper.Map<PrioritizationItem>(dtoPrioritizationItem);

                _log.LogObjDebug(dtoPrioritizationItem);

                using (var scope = new TransactionScope())
                {
                    // Links are replaced wholesale. A null itemsInstance, itemsArea or
                    // itemsProject deletes every existing link of that kind and adds none, so a
                    // caller that changes only scalar fields must still send the current link ids,
                    // such as those Get returns.
                    AddInstances(dtoPrioritizationItem.itemsInstance, dtoPrioritizationItem);
                    AddAreas(dtoPrioritizationItem.itemsArea, dtoPrioritizationItem);
                    AddProjects(dtoPrioritizationItem.itemsProject, dtoPrioritizationItem);
                    // The link changes and the item update are committed by this one Save, and
                    // Complete follows it inside the scope.
                    _PrioritizationItemRepository.Update(entity);
                    Save();
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                _log.LogError(GetType(), "Error on edit Demand/Prioritization");
                _log.LogError(GetType(), ex);
                throw;
            }
        }

        /// <summary>
        /// Replaces the instance links of dtoPrioritizationItem.Id with one row per non-empty entry
        /// of InstanceIds. Entries are not de-duplicated, so ["3","3"] gives two rows for instance
        /// 3. Each entry goes through int.Parse, so text that is not an integer throws; the error
        /// is logged with this method's name and rethrown. CreatedBy is copied from the DTO, and
        /// CreatedAt is local time.
        /// </summary>
        public void AddInstances(string[] InstanceIds, DTOPrioritizationItem dtoPrioritizationItem)
        {
            try
            {
                // The delete runs before the null test, so a null array still clears the existing
                // links.
                _PrioritizationItemCrossInstanceRepository.Delete(p => p.PrioritizationItemId == dtoPrioritizationItem.Id);

                if (InstanceIds != null)
                {
                    foreach (var Instance in InstanceIds)
                    {
                        // Only the exact empty string is skipped: a null entry makes int.Parse
                        // throw ArgumentNullException, and an entry of only spaces makes it throw
                        // FormatException.
                        if (Instance != "")
                        {
                            var PrioritizationItemCrossInstance = new PrioritizationItemCrossInstance
                            {
                                PrioritizationItemId = dtoPrioritizationItem.Id,
                                InstanceId = int.Parse(Instance),
                                CreatedBy = dtoPrioritizationItem.CreatedBy,
                                CreatedAt = DateTime.Now
                            };

                            // The row is only handed to the repository; Add and Edit commit it
                            // with their Save.
                            _PrioritizationItemCrossInstanceRepository.Add(PrioritizationItemCrossInstance);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogError(GetType(), string.Format("Error on edit Demand/Prioritization - {0}", MethodBase.GetCurrentMethod()));
                _log.LogError(GetType(), ex);
                throw;
            }
        }

        /// <summary>
        /// Same pattern as AddInstances, for areas: delete every area link of the item, then add
        /// one per non-empty entry. Entries are parsed with int.Parse, duplicates are kept, and
        /// errors are logged and rethrown.
        /// </summary>
        public void AddAreas(string[] AreasIds, DTOPrioritizationItem dtoPrioritizationItem)
        {
            try
            {
                // Runs even when AreasIds is null, so a null array removes all area links.
                _PrioritizationItemCrossAreaRepository.Delete(p => p.PrioritizationItemId == dtoPrioritizationItem.Id);

                if (AreasIds != null)
                {
                    foreach (var Area in AreasIds)
                    {
                        if (Area != "")
                        {
                            var PrioritizationItemCrossArea = new PrioritizationItemCrossArea
                            {
                                PrioritizationItemId = dtoPrioritizationItem.Id,
                                AreaId = int.Parse(Area),
                                CreatedBy = dtoPrioritizationItem.CreatedBy,
                                CreatedAt = DateTime.Now
                            };

                            _PrioritizationItemCrossAreaRepository.Add(PrioritizationItemCrossArea);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogError(GetType(), string.Format("Error on edit Demand/Prioritization - {0}", MethodBase.GetCurrentMethod()));
                _log.LogError(GetType(), ex);
                throw;
            }
        }
         
        /// <summary>
        /// Project links arrive as one ';'-separated string rather than an array. Split keeps empty
        /// pieces, which the empty test skips, and int.Parse accepts surrounding white space. So
        /// "12;;7" and "12; 7" both give links to projects 12 and 7; the second is the "; " form
        /// the list queries put in itemsProject. A piece of only spaces is not skipped and makes
        /// int.Parse throw.
        /// </summary>
        public void AddProjects(string ProjectsIds, DTOPrioritizationItem dtoPrioritizationItem)
        {
            try
            {
                // As in the other helpers, the delete runs before the null test, so a null string
                // removes all project links.
                _PrioritizationItemProjectRepository.Delete(p => p.PrioritizationItemId == dtoPrioritizationItem.Id);

                if (ProjectsIds != null)
                {
                    var projectIds = ProjectsIds.Split(';');

                    foreach (var Project in projectIds)
                    {
                        if (Project != "")
                        {
                            var PrioritizationItemProject = new PrioritizationItemProject
                            {
                                PrioritizationItemId = dtoPrioritizationItem.Id,
                                ProjectId = int.Parse(Project),
                                CreatedBy = dtoPrioritizationItem.CreatedBy,
                                CreatedAt = DateTime.Now
                            };

                            _PrioritizationItemProjectRepository.Add(PrioritizationItemProject);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogError(GetType(), string.Format("Error on edit Demand/Prioritization - {0}", MethodBase.GetCurrentMethod()));
                _log.LogError(GetType(), ex);
                throw;
            }
        }

        /// <summary>
        /// Commits the shared unit of work. It is public, as are the three link helpers, which do
        /// not commit their own changes.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }


        /// <summary>
        /// Copies each row from the repository's GetLastPrioritizationItem field by field into a
        /// DTO of the same shape. The Select is not materialized, so the copy runs again on every
        /// enumeration of the returned sequence.
        /// </summary>
        public IEnumerable<DTOLastPrioritizationItem> GetLastPrioritizationItem()
        {
            var data = _PrioritizationItemRepository.GetLastPrioritizationItem();
            var list = data.Select(x => new DTOLastPrioritizationItem
            {
                PrioritizationId = x.PrioritizationId,
                PrioritizationAreaId = x.PrioritizationAreaId,
                PrioritizationAreaName = x.PrioritizationAreaName,
                PrioritizationInstanceId = x.PrioritizationInstanceId,
                PrioritizationInstanceName = x.PrioritizationInstanceName,
                MeetingStatusId = x.MeetingStatusId,
                MeetingStatusName = x.MeetingStatusName,
                Scope = x.Scope,
                MeetingDate = x.MeetingDate,
                DaysSinceLastMeeting = x.DaysSinceLastMeeting,
                Location = x.Location,
                PrioritizationCreatedBy = x.PrioritizationCreatedBy,
                PrioritizationCreatedAt = x.PrioritizationCreatedAt,
                PrioritizationCreatedByName = x.PrioritizationCreatedByName,
                AgreedBy = x.AgreedBy,
                AgreedAt = x.AgreedAt,
                AgreedByName = x.AgreedByName,
                PrioritizationDisabledBy = x.PrioritizationDisabledBy,
                PrioritizationDisabledAt = x.PrioritizationDisabledAt,
                PrioritizationDisabledByName = x.PrioritizationDisabledByName,
                PrioritizationItemId = x.PrioritizationItemId,
                PrioritizationItemCriticityId = x.PrioritizationItemCriticityId,
                PrioritizationItemCriticityTitle = x.PrioritizationItemCriticityTitle,
                PrioritizationItemCriticityBgColor = x.PrioritizationItemCriticityBgColor,
                PrioritizationItemCriticityDisplayOrder = x.PrioritizationItemCriticityDisplayOrder,
                PrioritizationItemDifficultyId = x.PrioritizationItemDifficultyId,
                PrioritizationItemDifficultyTitle = x.PrioritizationItemDifficultyTitle,
                PrioritizationItemDifficultyBgColor = x.PrioritizationItemDifficultyBgColor,
                PrioritizationItemDifficultyDisplayOrder = x.PrioritizationItemDifficultyDisplayOrder,
                PrioritizationItemStatusId = x.PrioritizationItemStatusId,
                PrioritizationItemStatusTitle = x.PrioritizationItemStatusTitle,
                PrioritizationItemStatusBgColor = x.PrioritizationItemStatusBgColor,
                PrioritizationItemStatusDisplayOrder = x.PrioritizationItemStatusDisplayOrder,
                PrioritizationItemProjectTypeId = x.PrioritizationItemProjectTypeId,
                PrioritizationItemTypeTitle = x.PrioritizationItemTypeTitle,
                PrioritizationItemTypeBgColor = x.PrioritizationItemTypeBgColor,
                PrioritizationItemTypeDisplayOrder = x.PrioritizationItemTypeDisplayOrder,
                PrioritizationItemTitle = x.PrioritizationItemTitle,
                PrioritizationItemTitleHtml = x.PrioritizationItemTitleHtml,
                PrioritizationItemDescription = x.PrioritizationItemDescription,
                PrioritizationItemPerpetual = x.PrioritizationItemPerpetual,
                PrioritizationItemAreaPriority = x.PrioritizationItemAreaPriority,
                PrioritizationItemTarget = x.PrioritizationItemTarget,
                PrioritizationItemDaysUntilTarget = x.PrioritizationItemDaysUntilTarget,
                PrioritizationItemClosedBy = x.PrioritizationItemClosedBy,
                PrioritizationItemClosedAt = x.PrioritizationItemClosedAt,
                PrioritizationItemClosedByName = x.PrioritizationItemClosedByName,
                PrioritizationItemEstimatedLossAmount = x.PrioritizationItemEstimatedLossAmount,
                PrioritizationItemNotifyRiskControl = x.PrioritizationItemNotifyRiskControl,
                PrioritizationItemRiskControlAcknowledge = x.PrioritizationItemRiskControlAcknowledge,
                PrioritizationItemCreatedBy = x.PrioritizationItemCreatedBy,
                PrioritizationItemCreatedAt = x.PrioritizationItemCreatedAt,
                PrioritizationItemCreatedByName = x.PrioritizationItemCreatedByName,
                PrioritizationItemDisabledBy = x.PrioritizationItemDisabledBy,
                PrioritizationItemDisabledAt = x.PrioritizationItemDisabledAt,
                PrioritizationItemDisabledByName = x.PrioritizationItemDisabledByName,
                PrioritizationItemOriginalPItemId = x.PrioritizationItemOriginalPItemId,
                PrioritizationItemLastPItemId = x.PrioritizationItemLastPItemId,
                PrioritizationItemResourceTypeId = x.PrioritizationItemResourceTypeId,
                PrioritizationItemResourceTypeTitle = x.PrioritizationItemResourceTypeTitle,
                PrioritizationItemResourceName = x.PrioritizationItemResourceName,
                PrioritizationItemFinancialIndicatorsCapex = x.PrioritizationItemFinancialIndicatorsCapex,
                PrioritizationItemFinancialIndicatorsEva = x.PrioritizationItemFinancialIndicatorsEva,
                PrioritizationItemFinancialIndicatorsNpv = x.PrioritizationItemFinancialIndicatorsNpv,
                PrioritizationItemFinancialIndicatorsOpex = x.PrioritizationItemFinancialIndicatorsOpex,
                PrioritizationItemFinancialIndicatorsPayback = x.PrioritizationItemFinancialIndicatorsPayback,
                PrioritizationItemFinancialIndicatorsRoa = x.PrioritizationItemFinancialIndicatorsRoa,
                PrioritizationItemFinancialIndicatorsRoe = x.PrioritizationItemFinancialIndicatorsRoe,
                PrioritizationItemFinancialIndicatorsRoi = x.PrioritizationItemFinancialIndicatorsRoi,
                PrioritizationItemFinancialIndicatorsTir = x.PrioritizationItemFinancialIndicatorsTir,
                ObjectId = x.ObjectId,
                JalnetraTableId = x.JalnetraTableId
            });
            return list;
        }

        public IEnumerable<string> GetDynamicLastPrioritizationItem()
        {
            // Serializes each repository row to one JSON string with Newtonsoft's default
            // settings; the StringBuilder returns that same text. ToList runs the repository call
            // and the serialization here, so the caller gets a fixed list.
            var list = _PrioritizationItemRepository.GetDynamicLastPrioritizationItem().Select(x => new StringBuilder(JsonConvert.SerializeObject(x)).ToString()).ToList();
            return list;
        }

        public IEnumerable<string> GetDynamicLastPrioritizationItemDrillDown()
        {
            // Same one-JSON-string-per-row pattern as GetDynamicLastPrioritizationItem, applied to
            // the drill-down rows and built eagerly by ToList.
            var list = _PrioritizationItemRepository.GetDynamicLastPrioritizationItemDrillDown().Select(x => new StringBuilder(JsonConvert.SerializeObject(x)).ToString()).ToList();
            return list;
        }
        public IEnumerable<string> GetDynamicMovedPrioritizationItem()
        {
            // Same one-JSON-string-per-row pattern, applied to the rows from
            // GetDynamicMovedPrioritizationItem.
            var list = _PrioritizationItemRepository.GetDynamicMovedPrioritizationItem().Select(x => new StringBuilder(JsonConvert.SerializeObject(x)).ToString()).ToList();
            return list;
        }

        public IEnumerable<string> GetDynamicMovedPrioritizationItemDrillDown()
        {
            // Same one-JSON-string-per-row pattern, applied to the moved-item drill-down rows.
            var list = _PrioritizationItemRepository.GetDynamicMovedPrioritizationItemDrillDown().Select(x => new StringBuilder(JsonConvert.SerializeObject(x)).ToString()).ToList();
            return list;
        }

        public void ChangePrioritizationItemToProject(int prioritizationItemId, int projectTemplateId, string createdBy)
        {
            // The repository does the conversion with projectTemplateId and createdBy and returns
            // the new project's id, which the email step uses for its subject, link and
            // placeholders. An exception from this call stops the email. An exception from the
            // email step, such as a failed template download, reaches the caller after this call
            // has already returned.
            var newProjectId = _PrioritizationItemRepository.ChangePrioritizationItemToProject(prioritizationItemId, projectTemplateId, createdBy);
            // Caso nao tenha dado erro, realizar o envio de email
            SendEmailToPrioritizationItem(prioritizationItemId, newProjectId, createdBy);
        }

        #region ReprioritizeItems
        /// <summary>
        /// Renumbers AreaPriority for the items in the order the caller gives them. Items flagged
        /// IsRowReprioritized take the criticity from the DTO; the others keep their stored
        /// criticity. Numbering restarts at 1 whenever an item's criticity differs from the
        /// previous item's, so criticities A, A, B, A give 1, 2, 1, 1: runs are counted by
        /// adjacency, not grouped. All updates are committed by one Save after the loop.
        /// </summary>
        public void ReprioritizeItems(IEnumerable<DTOPrioritizationItem> listItems)
        {
            _log.LogDebug(GetType(), "Iniciando serviço de Repriorização...");

            // The whole incoming list is logged first; the debug lines below then show each item's
            // old and new values as criticity id|acronym|AreaPriority.
            _log.LogObjDebug(listItems);

            var index = 0;
            // before holds the previous entity after its update, so its AreaPriority is already
            // the new number the next item builds on.
            PrioritizationItem before = null;

            foreach (var item in listItems)
            {
                // Only ProjectCriticityId, AreaPriority and CreatedBy are changed on the fetched
                // entity; the other DTO fields are ignored here.
                var entity = _PrioritizationItemRepository.GetById(item.Id);

                _log.LogDebug(GetType(), $"Linha: {index} | itemID: {item.Id}");
                _log.LogDebug(GetType(), $"Atualizando priorização");
                _log.LogDebug(GetType(), $"Antiga: {entity.ProjectCriticityId}|{entity.ProjectCriticity.Acronym}|{entity.AreaPriority}");

                if (item.IsRowReprioritized)
                {
                    _log.LogDebug(GetType(), "-------------------------------------------");
                    _log.LogDebug(GetType(), "Linha alterada");
                    _log.LogDebug(GetType(), $"A posição diferente é : {index}");
                    _log.LogDebug(GetType(), "Dados da Linha :");
                    _log.LogObjDebug(item);
                    _log.LogDebug(GetType(), "-------------------------------------------");
                    entity.ProjectCriticityId = item.ProjectCriticityId;
                }

                if (before == null)
                {
                    entity.AreaPriority = 1;
                }
                else
                {
                    //do it only if the CRITICITY has not changed
                    if (entity.ProjectCriticityId == before.ProjectCriticityId)
                    {
                        entity.AreaPriority = before.AreaPriority + 1;
                    }
                    else
                    {
                        entity.AreaPriority = 1;
                    }
                }

                // CreatedBy on the stored item is replaced by the DTO's CreatedBy for every item
                // in the list, whether its row was reprioritized or not.
                entity.CreatedBy = item.CreatedBy;
                _PrioritizationItemRepository.Update(entity);

                _log.LogDebug(GetType(), $"Nova: {entity.ProjectCriticityId}|{entity.ProjectCriticity.Acronym}|{entity.AreaPriority}");

                before = entity;
                index++;
                _log.LogDebug(GetType(),
                    "########################################################################################################");
            }

            // The single Save is reached only if the whole loop completes.
            Save();

            _log.LogDebug(GetType(), "Serviço de Repriorização finalizado.");
        }
        #endregion

        #region Reprioritize Instance Owner Items
            /// <summary>
            /// Records the instance owner's ranking without touching the items. For each DTO, the
            /// item's existing instance-owner score rows are deleted and one new row is added. Its
            /// NewPriority is InstanceOwnerOrder as sent, null allowed, and its criticity is the
            /// one the item currently has. The draft queries read these rows back as
            /// InstanceOwnerOrder, and one Save after the loop commits every delete and add.
            /// </summary>
            public void ReprioritizeInstanceOwnerItems(IEnumerable<DTOPrioritizationItem> listItems)
            {
                _log.LogDebug(GetType(), "Iniciando serviço de Repriorização Instance Owner...");

                _log.LogObjDebug(listItems);

                var index = 0;
                foreach (var item in listItems)
                {

                    var entity = _PrioritizationItemRepository.GetById(item.Id);

                    

                    // Delete existent row to this item
                    _PrioritizationItemScoreRepository.Delete(p=>p.PrioritizationItemId==item.Id && p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.InstanceOwner);

                    // The delete above runs even when the item is not found, so a missing id loses
                    // its instance-owner row and gets no replacement.
                    var prioritizationItemScore = new PrioritizationItemScore();
                    if (entity != null)
                    {
                        // If priority hasnt been changed, this information has to be guarded too, becouse it means the instance owner aggred with priority

                        prioritizationItemScore.NewProjectCriticityId = entity.ProjectCriticityId;
                        prioritizationItemScore.PrioritizationItemId = entity.Id;
                        prioritizationItemScore.PrioritizationScoreId = (int)EnumDemandPrioritizationScore.InstanceOwner;
                        // Unlike the committee method, no numbering is computed: the DTO's
                        // InstanceOwnerOrder is stored directly.
                        prioritizationItemScore.NewPriority = item.InstanceOwnerOrder;
                        prioritizationItemScore.CreatedBy = item.CreatedBy;
                        prioritizationItemScore.CreationAt = DateTime.Now;

                        _PrioritizationItemScoreRepository.Add(prioritizationItemScore);

                    }

                    index++;
                    _log.LogDebug(GetType(),
                        "########################################################################################################");
                }

                Save();

                _log.LogDebug(GetType(), "Serviço de Repriorização Instance Owner finalizado.");
            }
        #endregion

        #region Reprioritize Committee Items
        /// <summary>
        /// Records the committee's ranking as score rows and leaves the items untouched. The
        /// criticity comes from each DTO, not from the stored item. NewPriority is numbered in list
        /// order as in ReprioritizeItems: 1 for the first row, the previous number plus 1 while the
        /// criticity stays the same, and 1 again when it changes. For criticity ids 3, 3, 5, 3 the
        /// rows get 1, 2, 1, 1. GetDraftItemsByInstanceCommittee reads these rows back as the
        /// Final* fields.
        /// </summary>
        public void ReprioritizeCommitteeItems(IEnumerable<DTOPrioritizationItem> listItems)
            {
                _log.LogDebug(GetType(), "Iniciando serviço de Repriorização Committee...");

                _log.LogObjDebug(listItems);

                var index = 0;
                // 0 means no committee row has been written yet in this call, so the first item
                // found starts at 1.
                int prevReprioritizationCriticityId = 0;
                var prevAreaPriority = 1;
                

                foreach (var item in listItems)
                {

                    var entity = _PrioritizationItemRepository.GetById(item.Id);

                    

                    // Delete existent row to this item
                    _PrioritizationItemScoreRepository.Delete(p=>p.PrioritizationItemId==item.Id && p.PrioritizationScoreId == (int)EnumDemandPrioritizationScore.Committee);

                    var prioritizationItemScore = new PrioritizationItemScore();
                    // An item that is not found is skipped after its committee rows are deleted,
                    // and it does not change the previous criticity or priority used for the next
                    // row.
                    if (entity != null)
                    {
                        // If priority hasnt been changed, this information has to be guarded too, becouse it means the instance owner aggred with priority

                        prioritizationItemScore.NewProjectCriticityId = item.ProjectCriticityId;
                        prioritizationItemScore.PrioritizationItemId = entity.Id;
                        prioritizationItemScore.PrioritizationScoreId = (int)EnumDemandPrioritizationScore.Committee;
                        prioritizationItemScore.CreatedBy = item.CreatedBy;
                        prioritizationItemScore.CreationAt = DateTime.Now;

                        if (prevReprioritizationCriticityId == 0)
                        {
                            
                            prioritizationItemScore.NewPriority = 1;
                        }
                        else
                        {
                            //do it only if the CRITICITY has not changed
                            if (prevReprioritizationCriticityId == item.ProjectCriticityId)
                            {
                            
                               prioritizationItemScore.NewPriority = prevAreaPriority+1;
                            }
                            else
                            {
                            
                                prioritizationItemScore.NewPriority = 1;

                            }
                        }

                        _PrioritizationItemScoreRepository.Add(prioritizationItemScore);

                        // Carries this row's number and criticity forward for the comparison on
                        // the next item.
                        prevAreaPriority = prioritizationItemScore.NewPriority??0;
                        prevReprioritizationCriticityId = prioritizationItemScore.NewProjectCriticityId;

                    }

                    index++;
                    _log.LogDebug(GetType(),
                        "########################################################################################################");
                }

                Save();

                _log.LogDebug(GetType(), "Serviço de Repriorização Committee finalizado.");
            }
        #endregion

        /// <summary>
        /// Returns true when the title of the item's prioritization meeting status contains
        /// "DRAFT". string.Contains is ordinal and case-sensitive, so a title "DRAFT - review"
        /// matches and "Draft" does not.
        /// </summary>
        public bool CheckDraftPrioritizationItem(int prioritizationItemId)
        {
            var priorItem = _PrioritizationItemRepository.GetById(prioritizationItemId);

            // Checa se a demanda é DRAFT
            if (priorItem.Prioritization_PrioritizationId.MeetingStatus.Title.Contains("DRAFT"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #region Private Methods

        /// <summary>
        /// Builds and sends the notification for an item just converted into a project. Recipients
        /// are chosen from the system users. The body is a template downloaded over HTTP whose
        /// bracketed placeholders are replaced with project data, and its project link is rewritten
        /// to carry an encrypted query.
        /// </summary>
        private void SendEmailToPrioritizationItem(int prioritizationItemId, int projectId, string createdBy)
        {
            var prioritizationItem = _PrioritizationItemRepository.GetById(prioritizationItemId);
            var project = _ProjectRepository.GetById(projectId);
            // Only resources whose type title contains "CTC" or "RTC" are kept; the sequence is
            // deferred and is evaluated inside the user lookup below.
            var prioritizationItemResources = prioritizationItem.PrioritizationItemResource.Where(x => x.ResourceType.Title.Contains("CTC") || x.ResourceType.Title.Contains("RTC")).Select(x => x.ResourceId);
            // Operator precedence matters here: the Active test applies only to the project
            // manager clause. So the selected resource users and the creator are included whatever
            // their Active value, while the manager is included only when Active is "Y". This is
            // one query over users, so each user appears at most once.
            var prioritizationItemResourceUsers = _SystemUserRepository.GetMany(x => prioritizationItemResources.Contains(x.Id) || createdBy == x.Id || (project.ProjectManagerId == x.Id && x.Active == "Y"));
            // The project manager is null when not among the users returned, for example when
            // that user is not active. The manager name is then left empty.
            var projectManager = prioritizationItemResourceUsers.FirstOrDefault(x => x.Id == project.ProjectManagerId);
            // The environment name is prefixed with a space so the subject reads "JALNETRA Name - ..."
            // when it is set and "JALNETRA - ..." when it is empty.
            var jalnetraProduction = !String.IsNullOrEmpty(ConfigSettings.ReadConfigValue("epmsapp-environment-name", "")) ? " " + ConfigSettings.ReadConfigValue("epmsapp-environment-name", "") : "";
            // Inserted as is into the [JALNETRA_ENVIRONMENT_URL] placeholder below.
            var urlProject = ConfigSettings.ReadConfigValue("urlJalnetraEnvironment", "");

            #region Email Subject
            // For environment name "Test" and project 42 titled "Pumps", this gives "JALNETRA Test
            // - iDemand - 42 Pumps - New Project Request Estimate".
            var emailSubject = string.Format("JALNETRA{0} - iDemand - {1} {2} - New Project Request Estimate", jalnetraProduction, project.Id, project.Title);
            #endregion

            #region Recipients
            var recipients = new StringBuilder();

            foreach (var item in prioritizationItemResourceUsers)
            {
                // A comma goes only between addresses, giving "first,second". With no users the
                // string stays empty and is still passed to Mail.SendMail.
                if (recipients.Length > 0)
                {
                    recipients.Append(",");
                }
                recipients.Append(item.Email);
            }
            #endregion

            #region Body Email

            var path = String.Empty;
            // The template is fetched with an HTTP GET from the
            // urlTemplateDemandRequestEstimateEmail setting on every send; path holds the template
            // text, not a file path. If the download fails, WebClient throws WebException and this
            // method exits before anything is sent.
            using (var client = new WebClient())
            {
                path = client.DownloadString(ConfigSettings.ReadConfigValue("urlTemplateDemandRequestEstimateEmail", ""));
            }

            // Only the first [JALNETRA_PROJECT_URL=...] placeholder is used. Its value must contain
            // '?', and the part after it is a format string that takes the project id.
            var emailUrl = Regex.Matches(path, @"\[JALNETRA_PROJECT_URL=(.+?)\]").Cast<Match>().Select(m => m.Groups[1].Value).FirstOrDefault();

            // Worked case: take the placeholder [JALNETRA_PROJECT_URL=page?id={0}] and project 42.
            // tUrl is "id={0}", then "id=42", and AESCrypt.EncryptStringAES turns that into the
            // value after "q=". The whole placeholder text is then replaced by "page?q=" plus that
            // encrypted string. With no placeholder in the template, emailUrl is null and this
            // block is skipped.
            if (!string.IsNullOrEmpty(emailUrl))
            {
                var tUrl = emailUrl.Substring(emailUrl.IndexOf('?') + 1);
                tUrl = string.Format(tUrl, project.Id);

                var urlSubstituir = string.Format("[JALNETRA_PROJECT_URL={0}]", emailUrl);
                var urlNova = emailUrl.Substring(0, emailUrl.IndexOf('?') + 1) + "q=" +
                              AESCrypt.EncryptStringAES(tUrl);
                var tUrlBase = emailUrl.Substring(0, emailUrl.IndexOf('?'));
                // String.Replace swaps every occurrence of that exact placeholder text, so repeats
                // of the same placeholder all get the same encrypted link.
                path = path.Replace(urlSubstituir, string.Format("{0}", urlNova));
            }

            // Each Replace swaps every occurrence of its placeholder; placeholders missing from
            // the template are simply left out. [MANAGER_NAME] gets the manager's Name and
            // LastName separated by one space.
            path = path.Replace("[HEADER]", string.Format("JALNETRA{0} - New Project Request Estimate", jalnetraProduction));
            path = path.Replace("[PROJECT_ID]", string.Format("{0}", project.Id));
            path = path.Replace("[PROJECT_NAME]", string.Format("{0}", project.Title));
            path = path.Replace("[INSTANCE_NAME]", string.Format("{0}", project.Instance.Name));
            path = path.Replace("[JALNETRA_ENVIRONMENT_URL]", string.Format("{0}", urlProject));
            path = path.Replace("[MANAGER_NAME]",
                projectManager == null ? "" : string.Format("{0} {1}", projectManager.Name, projectManager.LastName));

            #endregion Body Email

            // Send Email
            Mail.SendMail(recipients.ToString(), emailSubject, path);
        }

        /// <summary>
        /// Resource types 1 and 2 are read from the linked SystemUser as Name, a space and
        /// LastName; every other type is read from the linked Supplier's Name. The navigation
        /// property for the branch taken must be loaded and non-null.
        /// </summary>
        private string GetResourceName(PrioritizationItemResource resource)
        {
            if (resource.ResourceTypeId == 1 || resource.ResourceTypeId == 2)
            {
                return resource.SystemUser.Name + " " + resource.SystemUser.LastName;
            }
            return resource.Supplier.Name;
        }

        /// <summary>
        /// Uses the same type split as GetResourceName: types 1 and 2 return ResourceId and other
        /// types return null, which string.Join in the list projections writes as an empty entry
        /// between separators.
        /// </summary>
        private string GetResourceId(PrioritizationItemResource resource)
        {
            if (resource.ResourceTypeId == 1 || resource.ResourceTypeId == 2)
            {
                return resource.ResourceId;
            }
            return null;
        }

        #endregion



        #endregion
    }
}
