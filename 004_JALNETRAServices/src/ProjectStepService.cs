/*
 * Manages a project's steps, which form a per-project tree through ParentId, as a WCF service that
 * reads them into DTOs and changes them. Every write follows the same sequence: renumber the
 * active siblings so their OrderBy values stay spaced by projectStepOrder, write the step, commit,
 * recompute estimated hours and cost up the chain of parents, commit, then refresh the project
 * attributes through the common repository. All repositories and the unit of work share one
 * database factory, and Save commits through that unit of work. Commits also happen midway through
 * an operation, because the resource service recomputes costs from data that must already be
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.ProjectStep;
using JALNETRA.Domain.Entities;
using JALNETRA.Domain.Enums;
using JALNETRA.Services.Base;
using JALNETRA.Data;
using JALNETRA.Services.Mappings;
using AutoMapper;
using Newtonsoft.Json;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives each WCF call a new service instance, so the unit of work and repositories
    /// built in the constructor live for a single call.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectStepService : ServiceBase, IProjectStepService
    {
        private readonly IProjectStepRepository _ProjectStepRepository;
        private readonly IProjectCommonRepository _ProjectCommonRepository;
        private readonly ITimeUnitRepository _TimeUnitRepository;
        private readonly IProjectStepResourceRepository _ProjectStepResourceRepository;
        private readonly IProjectStatusRepository _ProjectStatusRepository;
        private readonly IProjectStepTriggerRepository _ProjectStepTriggerRepository;
        /// <summary>
        /// Created with its own parameterless constructor rather than from the shared factory,
        /// which is why UpdateEstimatedCostResources commits before calling it.
        /// </summary>
        private readonly IProjectStepResourceService _ProjectStepResourceService;
        private readonly IProjectRepository _ProjectRepository;
        private readonly ISystemUserRepository _SystemUserRepository;

        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Spacing between sibling orders: position n is stored as n * 10, so siblings read 10, 20,
        /// 30. A caller can place a step between two of them by sending, say, 20, and the
        /// renumbering pushes the others down.
        /// </summary>
        private const int projectStepOrder = 10;

        /// <summary>
        /// Builds the helper repositories on the factory taken from the given unit of work, so they
        /// work on the same factory whose changes Save commits.
        /// </summary>
        public ProjectStepService(IUnitOfWork unitOfWork, IProjectStepRepository ProjectStepRepository)
        {
            this._unitOfWork = unitOfWork;
            this._ProjectStepRepository = ProjectStepRepository;
            IDatabaseFactory databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _ProjectCommonRepository = new ProjectCommonRepository(databaseFactory);
            _ProjectRepository = new ProjectRepository(databaseFactory);
            _ProjectStatusRepository = new ProjectStatusRepository(databaseFactory);
            _ProjectStepResourceRepository = new ProjectStepResourceRepository(databaseFactory);
            _ProjectStepResourceService = new ProjectStepResourceService();
            _ProjectStepTriggerRepository = new ProjectStepTriggerRepository(databaseFactory);
            _SystemUserRepository = new SystemUserRepository(databaseFactory);
        }

        /// <summary>
        /// Creates its own factory and unit of work and builds every repository on that one
        /// factory.
        /// </summary>
        public ProjectStepService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _ProjectStepRepository = new ProjectStepRepository(databaseFactory);
            _TimeUnitRepository = new TimeUnitRepository(databaseFactory);
            _ProjectCommonRepository = new ProjectCommonRepository(databaseFactory);
            _ProjectStatusRepository = new ProjectStatusRepository(databaseFactory);
            _ProjectStepTriggerRepository = new ProjectStepTriggerRepository(databaseFactory);
            _ProjectStepResourceRepository = new ProjectStepResourceRepository(databaseFactory);
            _ProjectRepository = new ProjectRepository(databaseFactory);

            _ProjectStepResourceService = new ProjectStepResourceService();
            _SystemUserRepository = new SystemUserRepository(databaseFactory);
        }

        public IEnumerable<DTOProjectStep> GetAll()
        {
            // Sorts OrderBy from highest to lowest and breaks ties on ThenBy ascending, so orders
            // 10, 30, 20 come back as 30, 20, 10.
            return Mapper.Map<IEnumerable<DTOProjectStep>>(_ProjectStepRepository.GetAll().OrderByDescending(a => a.OrderBy).ThenBy(t => t.ThenBy));
        }

        public IEnumerable<DTOProjectStep> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // An empty or null term returns every step, disabled ones included. Otherwise a step
            // matches when the term occurs in its Name or in its Note.
            var _Joined = string.IsNullOrEmpty(term) ? _ProjectStepRepository.GetAll() : _ProjectStepRepository.GetMany(x => x.Name.Contains(term) || x.Note.Contains(term));

            var _result = Mapper.Map<IEnumerable<DTOProjectStep>>(_Joined);

            // Only the exact empty string selects the default order. A null sortBy is not equal to
            // "" and is handed to the OrderBy(string, bool) extension.
            if (sortBy != "")
            {
                return _result.OrderBy(sortBy, sortDirection);
            }

            return _result.OrderByDescending(a => a.OrderBy).ThenBy(t => t.ThenBy);
        }

        public DTOProjectStep Get(int id)
        {
            // The id must exist: a null result throws on the first property read below. StepType
            // is not among the copied fields.
            ProjectStep _projectStep = _ProjectStepRepository.GetById((long)id);

            return new DTOProjectStep()
            {
                ProjectStepCostCalcMethodId = _projectStep.ProjectStepCostCalcMethodId,
                CalculatedPctCompleted = _projectStep.CalculatedPctCompleted,
                CreatedBy = _projectStep.CreatedBy,
                CreationAt = _projectStep.CreationAt,
                CurrencyId = _projectStep.CurrencyId,
                DisabledAt = _projectStep.DisabledAt,
                DisabledBy = _projectStep.DisabledBy,
                EndDate = _projectStep.EndDate,
                EstimatedCost = _projectStep.EstimatedCost,
                EstimatedCostDate = _projectStep.EstimatedCostDate,
                EstimatedCostRationale = _projectStep.EstimatedCostRationale,
                EstimatedWork = _projectStep.EstimatedWork,
                EstimatedWorkInHour = _projectStep.EstimatedWorkInHour,
                Id = _projectStep.Id,
                Name = _projectStep.Name,
                Note = _projectStep.Note,
                OrderBy = _projectStep.OrderBy,
                Outstanding = _projectStep.Outstanding,
                ParentId = _projectStep.ParentId,
                ProjectId = _projectStep.ProjectId,
                ProjectStepStatusId = _projectStep.ProjectStepStatusId,
                Publish = _projectStep.Publish,
                RealizedCost = _projectStep.RealizedCost,
                RealizedWorkInHour = _projectStep.RealizedWorkInHour,
                ResourcePctCompleted = _projectStep.ResourcePctCompleted,
                StartDate = _projectStep.StartDate,
                Testeable = _projectStep.Testeable,
                ThenBy = _projectStep.ThenBy,
                TimeUnitId = _projectStep.TimeUnitId,
                UnitTestScript = _projectStep.UnitTestScript,
                IsManualSchedule = _projectStep.IsManualSchedule
            };
        }

        /// <summary>
        /// The step is renumbered among its siblings before it is added, and it is committed before
        /// the parent totals are rolled up. Its Id is returned after those commits.
        /// </summary>
        public int Add(DTOProjectStep dtoProjectStep)
        {
            // When no stored row has the DTO's Id and this returns null, ChangeOrdersInParent
            // treats the step as an insertion and shifts siblings at or after its OrderBy.
            ProjectStep oldProjectStep = _ProjectStepRepository.GetById((long)dtoProjectStep.Id);
            ProjectStep projectStep = new ProjectStep();
            projectStep = Mapper.Map<ProjectStep>(dtoProjectStep);
            
            ChangeOrdersInParent(projectStep, oldProjectStep);
            // Runs before the insert, so a step sent without a cost method (0 or less) is stored
            // with the project's method.
            CopyProjectCostCalculateMethod(projectStep);
            _ProjectStepRepository.Add(projectStep);
            Save();
            // Sums the active siblings, this new step included, into the parent. The same is
            // repeated up to the root.
            UpdateEstimatedWorkInAllParent(projectStep);
            Save();
            UpdateProjectAttributes(projectStep);

            return projectStep.Id;
        }

        public void Delete(int id, string user)
        {
            // Takes the first status whose Title contains "Deleted". First throws
            // InvalidOperationException when no status matches.
            Domain.Entities.ProjectStatus _projectStatus = _ProjectStatusRepository.GetMany(x => x.Title.Contains("Deleted")).First();
            ProjectStep projectStep = _ProjectStepRepository.GetById((long)id);
            projectStep.DisabledBy = user;
            projectStep.DisabledAt = DateTime.Now;
            projectStep.ProjectStepStatusId = _projectStatus.Id;
            _ProjectStepRepository.Update(projectStep);
            // Stamps the same user and status on the whole subtree. Descendants that were already
            // disabled get a new DisabledAt as well.
            InactiveAllChildrens(projectStep);
            // Committed before renumbering, so the sibling queries that filter on DisabledAt ==
            // null no longer return the deleted step.
            Save();
            // Closes the gap left by the deleted step. For example, siblings 10, 20 (deleted), 30
            // become 10, 20.
            ChangeOrdersForAllChildrens(projectStep);
            // Recomputes the parent's totals without the deleted step, then continues up to the
            // root.
            UpdateEstimatedWorkInAllParent(projectStep);
            Save();
            UpdateProjectAttributesForAllChildrens(projectStep);
        }

        public int Edit(DTOProjectStep dtoProjectStep)
        {
            ProjectStep oldProjectStep = _ProjectStepRepository.GetById((long)dtoProjectStep.Id);
            ProjectStep projectStep = new ProjectStep();

            
            projectStep = Mapper.Map<ProjectStep>(dtoProjectStep);
            // Realized cost, realized hours and StepType are always taken from the stored row, so
            // whatever the DTO carries for them is discarded.
            projectStep.RealizedCost = oldProjectStep.RealizedCost;
            projectStep.RealizedWorkInHour = oldProjectStep.RealizedWorkInHour;
            projectStep.StepType = oldProjectStep.StepType;

            // Siblings are renumbered against the old position before the edited row itself is
            // written. A step moved under another parent is placed there like a new one.
            var oldParentId = oldProjectStep.ParentId;
            bool parentChanged = oldParentId != projectStep.ParentId;
            // Passing null makes ChangeOrdersInParent treat the step as new in its target parent:
            // siblings at or after the requested OrderBy are shifted down by one slot.
            ChangeOrdersInParent(projectStep, parentChanged ? null : oldProjectStep);
            // Sibling renumbering is committed on its own before the step row is updated from the
            // mapped DTO.
            Save();
            _ProjectStepRepository.Update(oldProjectStep, projectStep);
            Save();
            UpdateEstimatedWorkInAllParent(projectStep);
            Save();
            // A moved step leaves a gap under its former parent, and that parent's totals still
            // include it. Both are corrected here.
            if (parentChanged && oldParentId.HasValue)
            {
                // The moved row is already saved with its new ParentId, so it drops out of this
                // query. The remaining siblings are renumbered from position 1: 10, 30 become 10,
                // 20.
                ChangeOrdersDown(projectStep, _ProjectStepRepository.GetMany(x => x.ParentId == oldParentId && x.ProjectId == projectStep.ProjectId && x.DisabledAt == null).OrderBy(o => o.OrderBy), 1);
                // The stub carries only ParentId and ProjectId. Because ParentId has a value, only
                // the sibling summing path runs, and the stub's own Id is never read.
                UpdateEstimatedWorkInAllParent(new ProjectStep { ParentId = oldParentId, ProjectId = projectStep.ProjectId });
                Save();
            }
            UpdateProjectAttributes(projectStep);
            Save();
            return projectStep.Id;
        }

        public void Save()
        {
            // Commits everything pending on the shared unit of work, including changes made
            // through the helper repositories.
            _unitOfWork.Commit();
        }

        public IEnumerable<DTOProjectStepTreeView> GetTreeViewByTerm(string term, int projectId)
        {
            // Lowercasing the term here and each field below makes the match case-insensitive.
            term = (term ?? string.Empty).ToLower();

            // A term can also match the hours as text: "12" matches 12.5, because "12.5" contains
            // "12". Decimal.ToString follows the current culture's separator.
            var _projectStepTreeViewTerm = string.IsNullOrEmpty(term) ? _ProjectStepRepository.GetProjectStepTreeView(projectId) : _ProjectStepRepository.GetProjectStepTreeView(projectId).Where(x => x.Name.ToLower().Contains(term) || x.ProjectStepStatusTitle.ToLower().Contains(term) || x.EstimatedWorkInHour.ToString().ToLower().Contains(term));

            // The projection is deferred. The view is queried when the caller enumerates the
            // result, not in this method.
            var _projectStepTreeView = _projectStepTreeViewTerm.Select(x => new DTOProjectStepTreeView
            {
                NrLine = x.NrLine,
                HierachizedName = x.HierachizedName,
                Active = x.Active,
                CalculatedPctCompleted = x.CalculatedPctCompleted,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                CurrencyId = x.CurrencyId,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                EndDate = x.EndDate,
                EstimatedCost = x.EstimatedCost,
                EstimatedCostDate = x.EstimatedCostDate,
                EstimatedCostRationale = x.EstimatedCostRationale,
                EstimatedWork = x.EstimatedWork,
                EstimatedWorkInHour = x.EstimatedWorkInHour,
                Id = x.Id,
                IsGroupHeader = x.IsGroupHeader,
                Level = x.Level,
                Note = x.Note,
                OrderBy = x.OrderBy,
                Outstanding = x.Outstanding,
                ParentId = x.ParentId,
                ProjectId = x.ProjectId,
                ProjectStepStatusId = x.ProjectStepStatusId,
                Publish = x.Publish,
                ResourcePctCompleted = x.ResourcePctCompleted,
                StartDate = x.StartDate,
                Testeable = x.Testeable,
                ThenBy = x.ThenBy,
                Thread = x.Thread,
                TimeUnitId = x.TimeUnitId,
                Name = x.Name,
                UnitTestScript = x.UnitTestScript,
                ProjectStepStatusBgColor = x.ProjectStepStatusBgColor,
                ProjectStepStatusTitle = x.ProjectStepStatusTitle,
                TimeUnitAcronym = x.TimeUnitAcronym,
                Resource = x.Resource,
                RealizedCost = x.RealizedCost,
                RealizedWorkInHour = x.RealizedWorkInHour,
                ResourceInCharge = x.ResourceInCharge,
                IsManualSchedule = x.IsManualSchedule,
                DiffEstimatedWork = x.DiffEstimatedWork,
                DiffEstimatedWorkPct = x.DiffEstimatedWorkPct,
                DiffCost = x.DiffCost,
                DiffCostPct = x.DiffCostPct,
                ResourceConstraintCount = x.ResourceConstraintCount,
                ResourceConstraint = x.ResourceConstraint,
                PredecessorStepId = x.PredecessorStepId,
                DaysUntilEnd = x.DaysUntilEnd
            });

            return _projectStepTreeView;
        }

        /// <summary>
        /// Returns the candidate parents for step id. The step itself and all its descendants are
        /// excluded. A step with no parent (the project header) gets an empty list, so the header
        /// can never be re-parented.
        /// </summary>
        public IEnumerable<DTOProjectStepTreeView> GetTreeViewExceptBy(int id, int projectId)
        {
            ProjectStep _projectStep = _ProjectStepRepository.GetById((long)id);
            // Only an existing step without a parent gets the empty list. An unknown id falls
            // through and gets the filtered list.
            if (_projectStep != null && !_projectStep.ParentId.HasValue)
            {
                return new List<DTOProjectStepTreeView>();
            }

            // The lambda returns the direct child ids of any parent without filtering on
            // DisabledAt, so disabled descendants are excluded as well.
            List<int> descendantIds = DataExtensions.GetDescendantIds(id, parentId => _ProjectStepRepository.GetMany(p => p.ParentId == parentId).Select(p => p.Id));
            var _projectStepTreeView = _ProjectStepRepository.GetProjectStepTreeView(projectId).Where(x => x.Id != id && x.ParentId != id && !descendantIds.Contains((int)x.Id)).Select(x => new DTOProjectStepTreeView
            {
                NrLine = x.NrLine,
                HierachizedName = x.HierachizedName,
                Active = x.Active,
                CalculatedPctCompleted = x.CalculatedPctCompleted,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                CurrencyId = x.CurrencyId,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                EndDate = x.EndDate,
                EstimatedCost = x.EstimatedCost,
                EstimatedCostDate = x.EstimatedCostDate,
                EstimatedCostRationale = x.EstimatedCostRationale,
                EstimatedWork = x.EstimatedWork,
                EstimatedWorkInHour = x.EstimatedWorkInHour,
                Id = x.Id,
                IsGroupHeader = x.IsGroupHeader,
                Level = x.Level,
                Note = x.Note,
                OrderBy = x.OrderBy,
                Outstanding = x.Outstanding,
                ParentId = x.ParentId,
                ProjectId = x.ProjectId,
                ProjectStepStatusId = x.ProjectStepStatusId,
                Publish = x.Publish,
                ResourcePctCompleted = x.ResourcePctCompleted,
                StartDate = x.StartDate,
                Testeable = x.Testeable,
                ThenBy = x.ThenBy,
                Thread = x.Thread,
                TimeUnitId = x.TimeUnitId,
                Name = x.Name,
                UnitTestScript = x.UnitTestScript,
                ProjectStepStatusBgColor = x.ProjectStepStatusBgColor,
                ProjectStepStatusTitle = x.ProjectStepStatusTitle,
                TimeUnitAcronym = x.TimeUnitAcronym,
                Resource = x.Resource,
                RealizedWorkInHour = x.RealizedWorkInHour,
                RealizedCost = x.RealizedCost,
                ResourceInCharge = x.ResourceInCharge,
                IsManualSchedule = x.IsManualSchedule,
                DiffEstimatedWork = x.DiffEstimatedWork,
                DiffEstimatedWorkPct = x.DiffEstimatedWorkPct,
                DiffCost = x.DiffCost,
                DiffCostPct = x.DiffCostPct,
                ResourceConstraintCount = x.ResourceConstraintCount,
                ResourceConstraint = x.ResourceConstraint,
                PredecessorStepId = x.PredecessorStepId,
                DaysUntilEnd = x.DaysUntilEnd
            });

            return _projectStepTreeView;
        }

        public IEnumerable<DTOProjectStepOrder> GetWithOrdersByParent(int id, int projectId, int parentId)
        {
            // Lists the active siblings under parentId in order, labelled "order - name", for
            // example "20 - Design".
            List<DTOProjectStepOrder> _projectStepGantt = _ProjectStepRepository.GetMany(x => x.ProjectId == projectId && x.ParentId == parentId && x.DisabledAt == null).OrderBy(o => o.OrderBy).Select(x => new DTOProjectStepOrder
            {
                Id = x.Id,
                Name = string.Format("{0} - {1}", x.OrderBy, x.Name),
                OrderBy = x.OrderBy,
                ParentId = x.ParentId,
                ProjectId = x.ProjectId,
                ThenBy = x.ThenBy
            }).ToList();

            // An id of 0 marks a step that is being created. A placeholder row shows where it
            // would land by default.
            if (id == 0)
            {
                // Max over nullable ints is null for an empty list, which gives 10. Orders 10, 20,
                // 30 give 40.
                int maxStepOrder = _projectStepGantt.Max(m => m.OrderBy).HasValue ? _projectStepGantt.Max(m => m.OrderBy).Value + projectStepOrder : projectStepOrder;
                _projectStepGantt.Add(new DTOProjectStepOrder
                {
                    Name = string.Format("{0} - {1}", maxStepOrder, "New Item"),
                    OrderBy = maxStepOrder,
                    ParentId = parentId,
                    ThenBy = 0,
                    ProjectId = projectId,
                    Id = 0
                });
            }

            return _projectStepGantt;
        }

        public void ChangePublish(int id, bool publish)
        {
            ProjectStep projectStep = _ProjectStepRepository.GetById((long)id);
            // The flag is stored as "Y" or "N", not as a boolean.
            projectStep.Publish = publish ? "Y" : "N";
            _ProjectStepRepository.Update(projectStep);
            Save();
        }

        public void ChangeTesteable(int id, bool testeable)
        {
            ProjectStep projectStep = _ProjectStepRepository.GetById((long)id);
            projectStep.Testeable = testeable ? "Y" : "N";
            _ProjectStepRepository.Update(projectStep);
            Save();
        }

        public IEnumerable<DTOProjectStepGanttView> GetGanttViewByProjectId(int projectId)
        {
            // Maps the view's p-prefixed columns straight onto DTO properties. The query stays
            // deferred until enumeration.
            var _ProjectStepGanttView = _ProjectStepRepository.GetProjectStepGanttView(projectId).Select(x => new DTOProjectStepGanttView
            {
                Caption = x.pCaption,
                Color = x.pColor,
                Comp = x.pComp,
                Depend = x.pDepend,
                End = x.pEnd,
                Group = x.pGroup,
                Id = x.pID,
                Link = x.pLink,
                Mile = x.pMile,
                Name = x.pName,
                Open = x.pOpen,
                Parent = x.pParent,
                ParentId = x.ParentId,
                ProjectId = x.projectId,
                ProjectStepStatusId = x.projectStepStatusId,
                Res = x.pRes,
                Start = x.pStart
            });

            return _ProjectStepGanttView;
        }

        public IEnumerable<DTOProjectStepExport2MSProjectAssignment> GetExport2MSProjectAssignments(int projectId)
        {
            // Inner joins: a step with no resource rows, or a resource with no matching user,
            // yields no assignment. Each step resource row gives one assignment.
            var q = _ProjectStepRepository.GetMany(x => x.ProjectId == projectId).Join(_ProjectStepResourceRepository.GetAll(), ps => ps.Id, psr => psr.ProjectStepId, (ps, psr) => new
            {
                ps,
                psr
            }).Join(_SystemUserRepository.GetAll(), a => a.psr.ResourceId, sus => sus.Id, (a, sus) => new
            {
                psr = a.psr,
                Acronym = sus.Acronym
            }).Select(x => new DTOProjectStepExport2MSProjectAssignment
            {
                UID = x.psr.Id,
                TaskUID = x.psr.ProjectStepId,
                ResourceUID = x.Acronym
            });

            return q;
        }

        public IEnumerable<DTOProjectStepExport2MSProjectResource> GetExport2MSProjectResources(int projectId)
        {
            // Distinct is applied to the resource and acronym pairs, so a user assigned to
            // several steps appears once.
            var q = _ProjectStepRepository.GetMany(x => x.ProjectId == projectId).Join(_ProjectStepResourceRepository.GetAll().Distinct(), ps => ps.Id, psr => psr.ProjectStepId, (ps, psr) => new
            {
                ps,
                psr
            }).Join(_SystemUserRepository.GetAll(), a => a.psr.ResourceId, sus => sus.Id, (a, sus) => new 
                {
                    PsrResourceId = a.psr.ResourceId, 
                    Acronym = sus.Acronym
                }).Distinct().Select(x => new DTOProjectStepExport2MSProjectResource
            {
                UID = x.PsrResourceId,
                ID = x.PsrResourceId,
                Name = x.Acronym
            });

            return q;
        }

        public bool CheckAnyProjectStepChilds(int projectStepId)
        {
            // Counts children whether or not they are disabled.
            return ContainsAnyProjectStepChilds(new ProjectStep() { Id = projectStepId });
        }

        /// <summary>
        /// Collects every reason that applies across the whole batch rather than stopping at the
        /// first. An empty list means none of the reasons applies. Ids that match no step add
        /// nothing.
        /// </summary>
        public DTOProjectStepDeleteStatus CheckProjectStepsNotDelete(int[] projectStepIds)
        {            
            List<ProjectStepDeleteStatus> deleteStatusList = new List<ProjectStepDeleteStatus>();
            var _projectStepList = _ProjectStepRepository.GetMany(x => projectStepIds.Contains(x.Id));

            // A step without a parent is a project header.
            if (_projectStepList.Any(x => x.ParentId == null))
            {
                deleteStatusList.Add(ProjectStepDeleteStatus.CantDeleteHeader);
            }
            // These four StepType codes block deletion, as the CantDeleteWorkProject status
            // reports.
            if (_projectStepList.Any(x => x.StepType == "H" || x.StepType == "P" || x.StepType == "R" || x.StepType == "E"))
            {
                deleteStatusList.Add(ProjectStepDeleteStatus.CantDeleteWorkProject);
            }
            // Either a logged work row or a non-zero realized hours total blocks deletion.
            if (_projectStepList.Any(x => x.ProjectStepWork.Any() || x.RealizedWorkInHour != decimal.Zero))
            {
                deleteStatusList.Add(ProjectStepDeleteStatus.CantDeleteWorkReg);
            }
            if(_projectStepList.Any(x => x.Test.Any()))
            {
                deleteStatusList.Add(ProjectStepDeleteStatus.CantDeleteTest);
            }

            return new DTOProjectStepDeleteStatus() { DeleteStatus = deleteStatusList };
        }

        public IEnumerable<string> GetDynamicProjectStepOpenedViewDrillDown()
        {
            // Each view row becomes its JSON text, and ToList runs the query before returning.
            return _ProjectStepRepository.GetProjectStepOpenedViewDrillDown().Select(x => new StringBuilder(JsonConvert.SerializeObject(x)).ToString()).ToList();
        }

        public IEnumerable<string> GetDynamicProjectStepClosedViewDrillDown()
        {
            return _ProjectStepRepository.GetProjectStepClosedViewDrillDown().Select(x => new StringBuilder(JsonConvert.SerializeObject(x)).ToString()).ToList();
        }

        public IEnumerable<DTOProjectStepNode> GetStepNodeByProjectId(int projectId)
        {
            // Reuses the tree view, keeping only the line number, id and node name of each row.
            return _ProjectStepRepository.GetProjectStepTreeView(projectId).Select(x => new DTOProjectStepNode
            {
                NrLine = x.NrLine,
                Id = x.Id,
                StepNodeName = x.NodeName
            });
        }

        public IEnumerable<DTOProjectStepTrigger> GetAllProjectStepTrigger()
        {
            // Returns every trigger, disabled ones included.
            return _ProjectStepTriggerRepository.GetAll().Select(x => new DTOProjectStepTrigger
            {
                Id = x.Id,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Name = x.Name,
                Note = x.Note
            });
        }

        /// <summary>
        /// Renumbers the active siblings under projectStep's parent so that projectStep keeps its
        /// requested OrderBy. The rest are packed at multiples of 10 before and after it. With
        /// oldProjectStep null, the step counts as newly inserted.
        /// </summary>
        private void ChangeOrdersInParent(ProjectStep projectStep, ProjectStep oldProjectStep)
        {
            var projectSteps = _ProjectStepRepository.GetMany(x => x.ProjectId == projectStep.ProjectId && x.ParentId == projectStep.ParentId && x.DisabledAt == null).OrderBy(o => o.OrderBy);
            // Moving later (for example 20 to 40) puts the target slot in the group before the
            // step, so the sibling already at 40 moves up to 30.
            bool increaseOrder = oldProjectStep != null && oldProjectStep.OrderBy < projectStep.OrderBy;
            // The || binds last: the expression is true when the step moves earlier, and also when
            // there is no old row (insertion).
            bool decreaseOrder = oldProjectStep != null && oldProjectStep.OrderBy > projectStep.OrderBy || oldProjectStep == null;
            bool sameOrder = oldProjectStep != null && oldProjectStep.OrderBy == projectStep.OrderBy;

            //unchenged order
            if (sameOrder)
            {
                return;
            }

            // Deferred filters: they read projectStep.OrderBy only when enumerated, after the
            // reset to 10 below.
            var projectStepsDown = decreaseOrder ? projectSteps.Where(x => x.OrderBy >= projectStep.OrderBy) : projectSteps.Where(x => x.OrderBy > projectStep.OrderBy);
            var projectStepsTop = increaseOrder ? projectSteps.Where(x => x.OrderBy <= projectStep.OrderBy) : projectSteps.Where(x => x.OrderBy < projectStep.OrderBy);

            // With nothing before the requested slot, the step becomes first. A request for 5 with
            // siblings 10, 20 stores 10, and the siblings become 20, 30.
            if (projectStepsTop.Count() == 0)
            {
                projectStep.OrderBy = projectStepOrder;
            }

            // The following siblings start right after the step's slot. A step at 20 starts them
            // at position 20 / 10 + 1 = 3, so they get 30, 40 and so on. OrderBy must have a value
            // here.
            ChangeOrdersDown(projectStep, projectStepsDown, projectStep.OrderBy.Value / projectStepOrder + 1);
            ChangeOrdersTop(projectStep, projectStepsTop);
            
        }

        /// <summary>
        /// Numbers each row from stepPositionDown onward in steps of 10, skipping projectStep's own
        /// row by Id. Only the skipped row leaves its number unchanged.
        /// </summary>
        private void ChangeOrdersDown(ProjectStep projectStep, IEnumerable<ProjectStep> projectStepsDown, int stepPositionDown)
        {
            foreach (ProjectStep projectStepDown in projectStepsDown)
            {
                if (projectStepDown.Id != projectStep.Id)
                {
                    projectStepDown.OrderBy = CalculateOrder(stepPositionDown, projectStepOrder);
                    _ProjectStepRepository.Update(projectStepDown);
                    stepPositionDown = stepPositionDown + 1;
                }
            }
        }

        /// <summary>
        /// Numbers the rows before the step from position 1: 10, 20 and so on. When moving later,
        /// this also closes the gap left at the old position.
        /// </summary>
        private void ChangeOrdersTop(ProjectStep projectStep, IEnumerable<ProjectStep> projectStepsTop)
        {
            if (projectStepsTop.Count() > 0)
            {
                int stepPositionTop = 1;
                foreach (ProjectStep projectStepTop in projectStepsTop)
                {
                    if (projectStepTop.Id != projectStep.Id)
                    {
                        projectStepTop.OrderBy = CalculateOrder(stepPositionTop, projectStepOrder);
                        _ProjectStepRepository.Update(projectStepTop);
                        stepPositionTop = stepPositionTop + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Position 3 with spacing 10 gives 30.
        /// </summary>
        private int CalculateOrder(int stepPosition, int projectStepOrder)
        {
            return stepPosition * projectStepOrder;
        }

        /// <summary>
        /// Integer division undoes CalculateOrder: order 35 gives position 3.
        /// </summary>
        private int CalculateStepPosition(int projectStepOrderInitial, int projectStepOrder)
        {
            return projectStepOrderInitial / projectStepOrder;
        }

        /// <summary>
        /// Walks up from projectStep's parent to the root. At each level it sets the parent's hours
        /// and cost to the sums over its active children, then recurses on the parent.
        /// </summary>
        private void UpdateEstimatedWorkInAllParent(ProjectStep projectStep)
        {
            // The root has no parent to sum into, so only its own estimated work and resource cost
            // are recalculated. The recursion ends here.
            if (!projectStep.ParentId.HasValue)
            {
                ProjectStep oldProjectStep = _ProjectStepRepository.GetById((long)projectStep.Id);
                CalculateEstimatedWork(projectStep);
                UpdateEstimatedCostResources(projectStep);
                _ProjectStepRepository.Update(oldProjectStep, projectStep);
                return;
            }

            decimal estimatedWorkInHour = 0.0m;
            decimal estimatedCost = 0.0m;
            // projectStep is one of these rows unless it has been disabled, so the sum covers it
            // through the stored row rather than the object passed in.
            IEnumerable<ProjectStep> childrensProjectStep = _ProjectStepRepository.GetMany(x => x.ParentId == projectStep.ParentId && x.ProjectId == projectStep.ProjectId && x.DisabledAt == null);
            ProjectStep projectStepParent = _ProjectStepRepository.GetById((long)projectStep.ParentId.Value);

            // Each child's hours are recalculated and its cost is taken from its resources before
            // being added. With children of 8 h / 100 and 4 h / 50, the parent gets 12 h and 150.
            foreach (ProjectStep childrenProjectStep in childrensProjectStep)
            {
                CalculateEstimatedWorkInHour(childrenProjectStep);
                UpdateEstimatedCostResources(childrenProjectStep);
                estimatedWorkInHour = estimatedWorkInHour + childrenProjectStep.EstimatedWorkInHour;
                estimatedCost = estimatedCost + childrenProjectStep.EstimatedCost;
            }

            projectStepParent.EstimatedWorkInHour = estimatedWorkInHour;
            projectStepParent.EstimatedCost = estimatedCost;
            CalculateEstimatedWork(projectStepParent);
            _ProjectStepRepository.Update(projectStepParent);
            // The parent was just updated with its new totals, so the next level up sums the
            // refreshed values.
            UpdateEstimatedWorkInAllParent(projectStepParent);
        }

        /// <summary>
        /// Recurses depth-first, copying the disabling user and status from the step passed in onto
        /// every descendant.
        /// </summary>
        private void InactiveAllChildrens(ProjectStep projectStep)
        {
            _ProjectStepRepository.Update(projectStep);
            foreach (var childProjectStep in _ProjectStepRepository.GetMany(p => p.ParentId == projectStep.Id))
            {
                childProjectStep.DisabledAt = DateTime.Now;
                childProjectStep.DisabledBy = projectStep.DisabledBy;
                childProjectStep.ProjectStepStatusId = projectStep.ProjectStepStatusId;
                InactiveAllChildrens(childProjectStep);
            }
        }

        private void UpdateProjectAttributesForAllChildrens(ProjectStep projectStep)
        {
            // Only the deleted step's own id is passed on. Its descendants are not visited here.
            UpdateProjectAttributes(projectStep);
        }

        /// <summary>
        /// Renumbers projectStep's active siblings from 10 with the step itself skipped by Id, then
        /// repeats the same for each child. Each child's active siblings are renumbered in the same
        /// way.
        /// </summary>
        private void ChangeOrdersForAllChildrens(ProjectStep projectStep)
        {
            IOrderedEnumerable<ProjectStep> childrensProjectStep = _ProjectStepRepository.GetMany(x => x.ParentId == projectStep.ParentId && x.ProjectId == projectStep.ProjectId && x.DisabledAt == null).OrderBy(o => o.OrderBy);
            ChangeOrdersDown(projectStep, childrensProjectStep, 1);

            foreach (var childProjectStep in _ProjectStepRepository.GetMany(p => p.ParentId == projectStep.Id))
            {
                ChangeOrdersForAllChildrens(childProjectStep);
            }
        }

        /// <summary>
        /// True when any row names this step as its parent, disabled rows included.
        /// </summary>
        private bool ContainsAnyProjectStepChilds(ProjectStep projectStep)
        {
            if (_ProjectStepRepository.GetMany(x => x.ParentId == projectStep.Id).Any())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void UpdateProjectAttributes(ProjectStep projectStep)
        {
            // Only the step id is supplied. The other two arguments are null.
            _ProjectCommonRepository.UpdateProjectAttributes(null, projectStep.Id, null);
        }

        private void UpdateEstimatedCostResources(ProjectStep projectStep)
        {
            // The resource service reads the steps through its own context: this call's changes
            // are saved first.
            Save();
            decimal estimatedResourceCost = _ProjectStepResourceService.UpdateEstimatedCostResourcesByProjectStep(projectStep.Id, projectStep.ProjectStepCostCalcMethodId);
            // Overwrites any cost already held on the step with the total from its resources.
            projectStep.EstimatedCost = estimatedResourceCost;
        }

        private void CopyProjectCostCalculateMethod(ProjectStep projectStep)
        {
            // A method already set (any value above 0) is kept. 0 or less inherits the project's
            // method.
            if (projectStep.ProjectStepCostCalcMethodId > 0)
            {
                return;
            }
            
            // The project must exist: a null result throws on the next line.
            Project project = _ProjectRepository.GetById(projectStep.ProjectId);
            projectStep.ProjectStepCostCalcMethodId = project.ProjectCostCalcMethodId;
        }
    }
}
