/*
 * Exposes a WCF service for support projects: it reads one project, creates, edits and
 * soft-deletes them, and returns filtered tree views of closed support projects. Creating a
 * project also builds its step tree: one root step, then one child step per support vital step
 * template, each child with one step-work entry. All of them are marked completed with the
 * project's realized effort. Every write goes through the repositories and is then committed by
 * Save on the shared unit of work, so each step that needs another row's Id runs after a commit.
 * After a create or edit, UpdateProjectAttributes runs on the project's Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.ProjectSupport;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using JALNETRA.Common.Log;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives every service call a fresh instance, so the repository fields and the unit of
    /// work are never shared between calls, even though ConcurrencyMode.Multiple allows concurrent
    /// calls.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectSupportService : IProjectSupportService
    {
        /// <summary>
        /// One repository per table or lookup this service touches; both constructors fill them
        /// from one database factory.
        /// </summary>
        private readonly IProjectRepository _ProjectRepository;
        private readonly ISupportTemplateVitalStepRepository _SupportTemplateVitalStepRepository;
        private readonly IProjectStepRepository _ProjectStepRepository;
        private readonly IProjectStepTemplateRepository _ProjectStepTemplateRepository;
        private readonly IProjectStatusRepository _ProjectStatusRepository;
        private readonly ICurrencyRepository _CurrencyRepository;
        private readonly ITimeUnitRepository _TimeUnitRepository;
        private readonly IProjectCommonRepository _ProjectCommonRepository;
        private readonly IProjectStepWorkRepository _ProjectStepWorkRepository;
        private readonly IProjectCriticityRepository _ProjectCriticityRepository;
        private readonly IProjectDifficultyRepository _ProjectDifficultyRepository;
        private readonly IProjectTypeRepository _ProjectTypeRepository;
        /// <summary>
        /// Commits the pending changes of the repositories built over the same factory; Save is a
        /// thin wrapper around it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private LogManager _log = new LogManager();

        public ProjectSupportService(IUnitOfWork unitOfWork, IProjectRepository ProjectRepository)
        {
            _unitOfWork = unitOfWork;
            _ProjectRepository = ProjectRepository;
            // The remaining repositories are built from the factory that
            // UnitOfWork.DatabaseFactoryOf returns for the injected unit of work, so they are
            // built over the same factory as the commit.
            IDatabaseFactory databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _CurrencyRepository = new CurrencyRepository(databaseFactory);
            _ProjectCommonRepository = new ProjectCommonRepository(databaseFactory);
            _ProjectCriticityRepository = new ProjectCriticityRepository(databaseFactory);
            _ProjectDifficultyRepository = new ProjectDifficultyRepository(databaseFactory);
            _ProjectStatusRepository = new ProjectStatusRepository(databaseFactory);
            _ProjectTypeRepository = new ProjectTypeRepository(databaseFactory);
            _SupportTemplateVitalStepRepository = new SupportTemplateVitalStepRepository(databaseFactory);
            _TimeUnitRepository = new TimeUnitRepository(databaseFactory);
            _ProjectStepRepository = new ProjectStepRepository(databaseFactory);
            _ProjectStepWorkRepository = new ProjectStepWorkRepository(databaseFactory);
        }

        public ProjectSupportService()
        {
            // The parameterless constructor builds one factory and hands it to the unit of work
            // and to every repository, so a single Commit saves all their changes.
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _ProjectRepository = new ProjectRepository(databaseFactory);
            _SupportTemplateVitalStepRepository = new SupportTemplateVitalStepRepository(databaseFactory);
            _ProjectStepRepository = new ProjectStepRepository(databaseFactory);
            _ProjectStepTemplateRepository = new ProjectStepTemplateRepository(databaseFactory);
            _ProjectStatusRepository = new ProjectStatusRepository(databaseFactory);
            _CurrencyRepository = new CurrencyRepository(databaseFactory);
            _TimeUnitRepository = new TimeUnitRepository(databaseFactory);
            _ProjectCommonRepository = new ProjectCommonRepository(databaseFactory);
            _ProjectStepWorkRepository = new ProjectStepWorkRepository(databaseFactory);
            _ProjectCriticityRepository = new ProjectCriticityRepository(databaseFactory);
            _ProjectDifficultyRepository = new ProjectDifficultyRepository(databaseFactory);
            _ProjectTypeRepository = new ProjectTypeRepository(databaseFactory);
        }

        /// <summary>
        /// Copies the stored project field by field into the DTO, renaming CreatedAt to CreationAt;
        /// a null result from GetById would throw a NullReferenceException at the first property
        /// read.
        /// </summary>
        public DTOProjectSupport Get(int id)
        {
            var project = _ProjectRepository.GetById(id);
            return new DTOProjectSupport()
            {
                AreaId = project.AreaId,
                ClosedBy = project.ClosedBy,
                ClosedDate = project.ClosedDate,
                CreatedBy = project.CreatedBy,
                CreationAt = project.CreatedAt,
                Description = project.Description,
                DisabledAt = project.DisabledAt,
                DisabledBy = project.DisabledBy,
                EstimatedEffortInHour = project.EstimatedEffortInHour,
                Id = project.Id,
                InstanceId = project.InstanceId,
                ParentId = project.ParentId,
                ProjectManagerId = project.ProjectManagerId,
                RealizedEffortInHour = project.RealizedEffortInHour,
                SystemId = project.SystemId,
                Title = project.Title
            };
        }

        /// <summary>
        /// Creates a support project already in its completed state, and returns the new project's
        /// Id once the step tree and attributes are written.
        /// </summary>
        public int Add(DTOProjectSupport dtoProject, string user)
        {
            // Each lookup keeps the first row whose Title contains the given text, so "Completed"
            // would also match any longer title that contains it; if nothing matches,
            // FirstOrDefault gives null and reading its Id throws.
            var projectStatus = _ProjectStatusRepository.GetMany(x => x.Title.Contains("Completed")).FirstOrDefault();
            var projectDifficulty = _ProjectDifficultyRepository.GetMany(x => x.Title.Contains("Easy / Quick")).FirstOrDefault();
            var projectCriticity = _ProjectCriticityRepository.GetMany(x => x.Title.Contains("Critical")).FirstOrDefault();
            var projectType = _ProjectTypeRepository.GetMany(x => x.Title.Contains("Support")).FirstOrDefault();
            // Status, difficulty, criticity and type come from the lookups above, not from the
            // DTO; every other listed field is copied from the DTO.
            var project = new Project
            {
                AreaId = dtoProject.AreaId,
                SystemId = dtoProject.SystemId,
                Title = dtoProject.Title,
                Description = dtoProject.Description,
                CreatedAt = dtoProject.CreationAt,
                CreatedBy = dtoProject.CreatedBy,
                ClosedBy = dtoProject.ClosedBy,
                InstanceId = dtoProject.InstanceId,
                ClosedDate = dtoProject.ClosedDate,
                ProjectStatusId = projectStatus.Id,
                ProjectDifficultyId = projectDifficulty.Id,
                ProjectCriticityId = projectCriticity.Id,
                ProjectTypeId = projectType.Id,
                ProjectManagerId = dtoProject.ProjectManagerId,
                RealizedEffortInHour = dtoProject.RealizedEffortInHour,
                EstimatedEffortInHour = dtoProject.EstimatedEffortInHour
            };

            // The project is committed before any step is built, because the root step, its
            // children and their work entries all read project.Id.
            _ProjectRepository.Add(project);
            Save();

            // The root must exist and be saved first, since each template step takes stepRoot.Id
            // as its ParentId; the following Save commits anything still pending before the
            // attributes are updated.
            var stepRoot = AddProjectStepRoot(project, projectStatus);
            AddStepsVitalTemplate(project, stepRoot, projectStatus);
            Save();
            UpdateProjectAttributes(project);
            return project.Id;
        }

        /// <summary>
        /// Soft delete: the row stays and is only moved to the status whose title contains
        /// "Deleted", with who disabled it and when; DisabledAt uses the server's local time.
        /// </summary>
        public void Delete(int id, string user)
        {
            var projectStatus = _ProjectStatusRepository.GetMany(x => x.Title.Contains("Deleted")).FirstOrDefault();
            var project = _ProjectRepository.GetById(id);
            project.ProjectStatusId = projectStatus.Id;
            project.DisabledBy = user;
            project.DisabledAt = DateTime.Now;

            _ProjectRepository.Update(project);
            Save();
        }

        /// <summary>
        /// The stored row is read first so its status, difficulty, criticity and type Ids are
        /// carried over; an edit can therefore never change those four, while every other listed
        /// field is replaced by the DTO value.
        /// </summary>
        public void Edit(DTOProjectSupport dtoProject, string user)
        {
            var projectDatabase = _ProjectRepository.GetById(dtoProject.Id);
            var project = new Project
            {
                Id = dtoProject.Id,
                AreaId = dtoProject.AreaId,
                SystemId = dtoProject.SystemId,
                Title = dtoProject.Title,
                Description = dtoProject.Description,
                CreatedAt = dtoProject.CreationAt,
                CreatedBy = dtoProject.CreatedBy,
                ClosedBy = dtoProject.ClosedBy,
                InstanceId = dtoProject.InstanceId,
                ClosedDate = dtoProject.ClosedDate,
                ProjectStatusId = projectDatabase.ProjectStatusId,
                ProjectDifficultyId = projectDatabase.ProjectDifficultyId,
                ProjectCriticityId = projectDatabase.ProjectCriticityId,
                ProjectTypeId = projectDatabase.ProjectTypeId,
                ProjectManagerId = dtoProject.ProjectManagerId,
                RealizedEffortInHour = dtoProject.RealizedEffortInHour,
                EstimatedEffortInHour = dtoProject.EstimatedEffortInHour
            };

            // Both the stored entity and the freshly built one are passed, and the commit follows
            // at once; attributes are then recomputed for the edited Id.
            _ProjectRepository.Update(projectDatabase, project);
            Save();
            UpdateProjectAttributes(project);
        }

        /// <summary>
        /// Commits everything pending on the unit of work; the private helpers call it after each
        /// insert so the next step can use the new Ids.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Loads the closed support tree for one instance and date range, keeps the rows that pass
        /// every filter and maps them to view DTOs; an id of 0, a null or empty string, or a null
        /// status array means that filter is off.
        /// </summary>
        public IEnumerable<DTOProjectClosedSupportView> GetClosedTreeViewByFilter(
            string term,
            DateTime fromDate,
            DateTime untilDate,
            string instance,
            int systemId,
            int areaId,
            string costCenterId,
            string projectManagerId,
            int projectTypeId,
            int projectDifficultyId,
            int projectCrititicyId,
            int[] projectStatus)
        {

            // Convert.ToInt32 turns a null instance into 0 and throws FormatException for text
            // that is not a number.
            int instanceId = Convert.ToInt32(instance);
            // A numeric filter keeps only equal ids when it is positive: systemId 5 keeps rows
            // with SystemId 5, 0 keeps all, and -1 keeps none, since it is neither 0 nor above 0.
            // The search term matches if any of the listed text fields contains it, including
            // CreatedAt turned into text. An empty projectStatus array matches no row, unlike
            // null. The Where and Select are deferred, so the query runs only when the caller
            // enumerates the result.
            var treeView = _ProjectRepository.GetClosedProjectSupportTreeView(instanceId, fromDate, untilDate)
                .Where(x => ((String.IsNullOrEmpty(term) || (!String.IsNullOrEmpty(term) && (
                            (x.Title.Contains(term)) ||
                            (x.Outstanding.Contains(term)) ||
                            (x.Description.Contains(term)) ||
                            (x.ProjectManagerId.Contains(term)) ||
                            (x.CreatedAt.ToString().Contains(term)) ||
                            (x.CreatedBy.Contains(term)) ||
                            (x.AreaName.Contains(term)) ||
                            (x.SystemName.Contains(term)) ||
                            (x.ProjectTypeTitle.Contains(term)) ||
                            (x.ProjectStatusTitle.Contains(term)) ||
                            (x.ProjectCriticityTitle.Contains(term)) ||
                            (x.ProjectDifficultyTitle.Contains(term)) ||
                            (x.InstanceName.Contains(term)))))
                            && (systemId == 0 || (systemId > 0 && x.SystemId == systemId))
                            && (areaId == 0 || (areaId > 0 && x.AreaId == areaId))
                            && (String.IsNullOrEmpty(projectManagerId) || (!String.IsNullOrEmpty(projectManagerId) && x.ProjectManagerId == projectManagerId))
                            && (projectDifficultyId == 0 || (projectDifficultyId > 0 && x.ProjectDifficultyId == projectDifficultyId))
                            && (projectCrititicyId == 0 || (projectCrititicyId > 0 && x.ProjectCriticityId == projectCrititicyId))
                            && (projectTypeId == 0 || (projectTypeId > 0 && x.ProjectTypeId == projectTypeId))
                            && (projectStatus == null || (projectStatus != null && projectStatus.Contains(x.ProjectStatusId)))
                            && (String.IsNullOrEmpty(projectManagerId) || (!String.IsNullOrEmpty(projectManagerId) && x.ProjectManagerId == projectManagerId))
                            && (String.IsNullOrEmpty(costCenterId) || (!String.IsNullOrEmpty(costCenterId) && x.CostCenterId == costCenterId))
                )).Select(x => new DTOProjectClosedSupportView()
                {
                    CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    HierachizedName = x.HierachizedName,
                    Id = x.Id,
                    Level = x.Level,
                    Outstanding = x.Outstanding,
                    ParentId = x.ParentId,
                    ProjectManagerId = x.ProjectManagerId,
                    Title = x.Title,                    
                    AreaName = x.AreaName,
                    CreatedByName = x.CreatedByName,
                    InstanceName = x.InstanceName,
                    ProjectCriticityTitle = x.ProjectCriticityTitle,
                    ProjectDifficultyTitle = x.ProjectDifficultyTitle,
                    ProjectManagerName = x.ProjectManagerName,
                    ProjectStatusTitle = x.ProjectStatusTitle,
                    ProjectTypeTitle = x.ProjectTypeTitle,
                    SystemName = x.SystemName,
                    ProjectCriticityBgColor = x.ProjectCriticityBgColor,
                    ProjectStatusBgColor = x.ProjectStatusBgColor,
                    EstimatedDevStart = x.EstimatedDevStart,
                    EstimatedPrdStart = x.EstimatedPrdStart,
                    EstimatedUatStart = x.EstimatedUatStart,
                    RealizedDevStart = x.RealizedDevStart,
                    RealizedPrdStart = x.RealizedPrdStart,
                    RealizedUatStart = x.RealizedUatStart,
                    Target = x.Target,
                    AreaId = x.AreaId,
                    CostCenterId = x.CostCenterId,
                    InstanceId = x.InstanceId,
                    ProjectCriticityId = x.ProjectCriticityId,
                    ProjectDifficultyId = x.ProjectDifficultyId,
                    ProjectStatusId = x.ProjectStatusId,
                    ProjectTypeId = x.ProjectTypeId,
                    SystemId = x.SystemId,
                    CostCenterName = x.CostCenterName,
                    ProjectCriticityAcronym = x.ProjectCriticityAcronym,
                    ProjectDifficultyAcronym = x.ProjectDifficultyAcronym,
                    ClosedDate = x.ClosedDate,
                    ClosedBy = x.ClosedBy,
                    ClosedByName = x.ClosedByName,
                    DemandItemByProject = x.DemandItemByProject,
                    DemandItemIdByProject = x.DemandItemIdByProject,
                    IsGroupHeader = x.IsGroupHeader
                });

            return treeView;
        }

        /// <summary>
        /// Same source and mapping as the filtered view, but every row the repository returns for
        /// the instance and date range is kept.
        /// </summary>
        public IEnumerable<DTOProjectClosedSupportView> GetClosedTreeView(DateTime fromDate, DateTime untilDate, string instance)
        {
            // As above, a null instance becomes 0 and non-numeric text throws FormatException.
            int instanceId = Convert.ToInt32(instance);
            // The mapping is lazy too: nothing is read until the returned sequence is enumerated.
            var treeView = _ProjectRepository.GetClosedProjectSupportTreeView(instanceId, fromDate, untilDate)
            .Select(x => new DTOProjectClosedSupportView()
            {
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                HierachizedName = x.HierachizedName,
                Id = x.Id,
                Level = x.Level,
                Outstanding = x.Outstanding,
                ParentId = x.ParentId,
                ProjectManagerId = x.ProjectManagerId,
                Title = x.Title,                
                AreaName = x.AreaName,
                CreatedByName = x.CreatedByName,
                InstanceName = x.InstanceName,
                ProjectCriticityTitle = x.ProjectCriticityTitle,
                ProjectDifficultyTitle = x.ProjectDifficultyTitle,
                ProjectManagerName = x.ProjectManagerName,
                ProjectStatusTitle = x.ProjectStatusTitle,
                ProjectTypeTitle = x.ProjectTypeTitle,
                SystemName = x.SystemName,
                ProjectCriticityBgColor = x.ProjectCriticityBgColor,
                ProjectStatusBgColor = x.ProjectStatusBgColor,
                EstimatedDevStart = x.EstimatedDevStart,
                EstimatedPrdStart = x.EstimatedPrdStart,
                EstimatedUatStart = x.EstimatedUatStart,
                RealizedDevStart = x.RealizedDevStart,
                RealizedPrdStart = x.RealizedPrdStart,
                RealizedUatStart = x.RealizedUatStart,
                Target = x.Target,
                AreaId = x.AreaId,
                CostCenterId = x.CostCenterId,
                InstanceId = x.InstanceId,
                ProjectCriticityId = x.ProjectCriticityId,
                ProjectDifficultyId = x.ProjectDifficultyId,
                ProjectStatusId = x.ProjectStatusId,
                ProjectTypeId = x.ProjectTypeId,
                SystemId = x.SystemId,
                CostCenterName = x.CostCenterName,
                ProjectCriticityAcronym = x.ProjectCriticityAcronym,
                ProjectDifficultyAcronym = x.ProjectDifficultyAcronym,
                ClosedDate = x.ClosedDate,
                ClosedBy = x.ClosedBy,
                ClosedByName = x.ClosedByName,
                DemandItemByProject = x.DemandItemByProject,
                DemandItemIdByProject = x.DemandItemIdByProject,
                IsGroupHeader = x.IsGroupHeader
            });

            return treeView;
        }

        #region private methods

        /// <summary>
        /// Builds and commits the root step ("R" type, no parent) named after the project. Its
        /// estimates are the sums over all vital step templates: templates with 2, 3 and 5
        /// estimated hours give a root EstimatedWorkInHour of 10.
        /// </summary>
        private ProjectStep AddProjectStepRoot(Project project, ProjectStatus projectStatus)
        {
            // The templates are materialized in a list, so the three Sum calls below enumerate the
            // same rows without querying again.
            var steps = GetAllSupportTemplateVitalSteps();
            // First, unlike FirstOrDefault, throws InvalidOperationException when no time unit
            // titled exactly "Hour" or no currency titled exactly "Real" exists, which stops the
            // create after the project itself was committed.
            var timeUnits = _TimeUnitRepository.GetMany(x => x.Title.Equals("Hour")).First();
            var currencies = _CurrencyRepository.GetMany(x => x.Title.Equals("Real")).First();

            // The root takes the project's status Id as its step status and reports the whole
            // realized effort, at 100 percent complete.
            var step = new ProjectStep
            {
                ProjectStepStatusId = projectStatus.Id,
                ParentId = null,
                ProjectId = project.Id,
                Name = project.Title,
                CreatedBy = project.CreatedBy,
                CreationAt = project.CreatedAt,
                StepType = "R",
                CurrencyId = currencies.Id,
                TimeUnitId = timeUnits.Id,
                RealizedWorkInHour = (decimal)project.RealizedEffortInHour,
                ResourcePctCompleted = 100,
                EstimatedCost = steps.Sum(x => x.EstimatedCost),
                EstimatedWorkInHour = steps.Sum(x => x.EstimatedWorkInHour),
                EstimatedWork = steps.Sum(x => x.EstimatedWork)
            };
            // Committed here so the child steps created next can use step.Id as their ParentId.
            _ProjectStepRepository.Add(step);
            Save();
            return step;
        }

        /// <summary>
        /// Creates one child step under the root for each vital step template, in template OrderBy
        /// order, and gives each one a work entry.
        /// </summary>
        private void AddStepsVitalTemplate(Project project, ProjectStep stepRoot, ProjectStatus projectStatus)
        {
            // The templates are read again rather than passed in, so the children come from a
            // second query separate from the one the root's sums were taken from.
            var steps = GetAllSupportTemplateVitalSteps();

            foreach (var item in steps)
            {
                // Estimates, ordering, currency, time unit and test fields come from the template;
                // creator, note, status and realized effort come from the project. Each child gets
                // the project's full realized effort, so with 3 templates and 8 realized hours the
                // root and every child each show 8.
                var step = new ProjectStep
                {
                    EstimatedWorkInHour = item.EstimatedWorkInHour,
                    EstimatedWork = item.EstimatedWork,
                    EstimatedCost = item.EstimatedCost,
                    ThenBy = item.ThenBy,
                    OrderBy = item.OrderBy,
                    CurrencyId = item.CurrencyId,
                    TimeUnitId = item.TimeUnitId,
                    CreatedBy = project.CreatedBy,
                    CreationAt = project.CreatedAt,
                    Name = item.Name,
                    Note = project.Description,
                    Outstanding = item.Outstanding,
                    ParentId = stepRoot.Id,
                    ProjectId = project.Id,
                    ProjectStepStatusId = projectStatus.Id,
                    Publish = item.Publish,
                    StepType = item.StepType,
                    Testeable = item.Testeable,
                    UnitTestScript = item.UnitTestScript,
                    RealizedWorkInHour = (decimal)project.RealizedEffortInHour,
                    ResourcePctCompleted = 100
                };
                // Each child is committed before its work entry, because the work entry stores
                // step.Id.
                _ProjectStepRepository.Add(step);
                Save();
                AddProjectStepWork(project, step, projectStatus);
            }
        }

        /// <summary>
        /// Passes only the project Id, with null for the other two arguments, to the common
        /// repository; Add and Edit call it last, after their commits.
        /// </summary>
        private void UpdateProjectAttributes(Project project)
        {
            _ProjectCommonRepository.UpdateProjectAttributes(project.Id, null, null);
        }

        /// <summary>
        /// Records one completed work entry for a step, dated at the project's closing date,
        /// crediting the project's creator with all the realized hours.
        /// </summary>
        private void AddProjectStepWork(Project project, ProjectStep step, ProjectStatus projectStatus)
        {
            // If ClosedDate is a nullable without a value, the DateTime cast throws
            // InvalidOperationException, ending the create after the root and earlier children
            // were already committed.
            var stepWork = new ProjectStepWork()
            {
                AppointmentDate = (DateTime)project.ClosedDate,
                CreatedBy = project.CreatedBy,
                CreationAt = project.CreatedAt,
                ProjectStepId = step.Id,
                PctCompleted = 100,
                ProjectStepWorkStatusId = projectStatus.Id,
                Note = project.Description,
                UsedHours = (decimal)project.RealizedEffortInHour,
                ResourceId = project.CreatedBy,
            };
            // Committed per entry, so a failure on a later template leaves the earlier steps and
            // their work entries stored.
            _ProjectStepWorkRepository.Add(stepWork);
            Save();
        }

        /// <summary>
        /// Returns every support vital step template sorted by its OrderBy value, as a list so
        /// callers can enumerate it more than once without another query.
        /// </summary>
        private IEnumerable<SupportTemplateVitalStep> GetAllSupportTemplateVitalSteps()
        {
            return _SupportTemplateVitalStepRepository.GetAll().OrderBy(o => o.OrderBy).ToList();
        }

        #endregion
    }
}
