/*
 * Serves project data through a WCF service that creates a new instance for each call. Read
 * methods load project rows or tree-view rows from repositories, filter them by text and by id
 * fields, and copy them into transfer objects. Write methods stage changes through repositories
 * built on one database factory, and Save commits them all through the unit of work. Add saves a
 * new project first, so it has an id, then saves a root step, then copies either a chosen step
 * template tree or the flat vital step list under that root, and finally commits and refreshes the
 * project's attributes. Close, open and support rules depend on status or type titles containing
 * words such as Stopped, Moved, Deleted, Completed or Support. The drill-down methods turn each
 * repository row into its own JSON string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Activation;
using AutoMapper;
using JALNETRA.Data;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Project;
using JALNETRA.DataTransfer.ProjectStatus;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Common;
using JALNETRA.Common.Log;
using JALNETRA.Services.Base;
using Newtonsoft.Json;


namespace JALNETRA.Services
{
    #region "[+] ProjectService : Automap"

    /// <summary>
    /// PerCall mode gives every call a new service instance, with its own repositories and unit of
    /// work. Multiple concurrency therefore never shares these fields between calls. ASP.NET
    /// compatibility is allowed but not required.
    /// </summary>
    [JALNETRA.Services.Mappings.AutomapServiceBehavior]



    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectService : ServiceBase, IProjectService
#endregion
    {
        #region "Memmbers"
        /// <summary>
        /// Supplies the project entities and the tree-view and drill-down rows that every read
        /// method uses.
        /// </summary>
        private readonly IProjectRepository _ProjectRepository;
        private readonly IProjectFileRepository _ProjectFileRepository;
        private readonly IClosedProjectFileRepository _ClosedProjectFileRepository;
        /// <summary>
        /// Holds the flat list of default steps that Add copies under the root step when it gets no
        /// positive template id.
        /// </summary>
        private readonly IProjectTemplateVitalStepRepository _ProjectTemplateVitalStepRepository;
        /// <summary>
        /// Receives the root step and every copied step during Add; all of them stay staged until a
        /// Save.
        /// </summary>
        private readonly IProjectStepRepository _ProjectStepRepository;
        /// <summary>
        /// Holds the step templates as a tree. Each row points to its parent through ParentId and
        /// to its project template through ProjectTemplateId, and a root row has a null ParentId.
        /// </summary>
        private readonly IProjectStepTemplateRepository _ProjectStepTemplateRepository;
        /// <summary>
        /// Statuses are found by title text, never by a fixed id. Renaming a status title therefore
        /// changes how Add, the close checks and the open filters behave.
        /// </summary>
        private readonly IProjectStatusRepository _ProjectStatusRepository;
        /// <summary>
        /// Add looks up the currency titled Real here and gives it to every new root step.
        /// </summary>
        private readonly ICurrencyRepository _CurrencyRepository;
        /// <summary>
        /// Add looks up the time unit titled Hour here and gives it to every new root step.
        /// </summary>
        private readonly ITimeUnitRepository _TimeUnitRepository;
        /// <summary>
        /// Runs the attribute update for a project after Add or Edit has committed it.
        /// </summary>
        private readonly IProjectCommonRepository _ProjectCommonRepository;
        /// <summary>
        /// Commits the pending changes of the repositories that share its database factory; Save is
        /// the only caller in this class.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Only GetTreeViewByFilter uses this, to write the unfiltered tree-view rows to the
        /// console at debug level.
        /// </summary>
        LogManager _log = new LogManager();
        #endregion

        #region "Constructor"
        /// <summary>
        /// This constructor sets the unit of work and the project repository, and builds the other
        /// repositories its methods use on the unit of work's factory, so Save commits what they
        /// change.
        /// </summary>
        public ProjectService(IUnitOfWork unitOfWork, IProjectRepository ProjectRepository)
        {
            _unitOfWork = unitOfWork;
            _ProjectRepository = ProjectRepository;
            // The repositories created below are built on this factory. The project repository
            // passed in is used as it is. Add and Edit rely on one Save to commit changes made
            // through both, so the caller's repository has to be tied to this same unit of work.
            IDatabaseFactory databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _CurrencyRepository = new CurrencyRepository(databaseFactory);
            _ProjectCommonRepository = new ProjectCommonRepository(databaseFactory);
            _ProjectStatusRepository = new ProjectStatusRepository(databaseFactory);
            _ProjectStepTemplateRepository = new ProjectStepTemplateRepository(databaseFactory);
            _ProjectTemplateVitalStepRepository = new ProjectTemplateVitalStepRepository(databaseFactory);
            _TimeUnitRepository = new TimeUnitRepository(databaseFactory);
            _ProjectStepRepository = new ProjectStepRepository(databaseFactory);
        }
        /// <summary>
        /// Builds one DatabaseFactory and gives it to the unit of work and to each repository. One
        /// Commit in Save then writes changes staged through any of them, including the two file
        /// repositories, which only this constructor sets.
        /// </summary>
        public ProjectService()
        {
            // This single factory instance is what links every repository below to the unit of
            // work's Commit.
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _ProjectRepository = new ProjectRepository(databaseFactory);
            _ProjectFileRepository = new ProjectFileRepository(databaseFactory);
            _ClosedProjectFileRepository = new ClosedProjectFileRepository(databaseFactory);
            _ProjectTemplateVitalStepRepository = new ProjectTemplateVitalStepRepository(databaseFactory);
            _ProjectStepRepository = new ProjectStepRepository(databaseFactory);
            _ProjectStepTemplateRepository = new ProjectStepTemplateRepository(databaseFactory);
            _ProjectStatusRepository = new ProjectStatusRepository(databaseFactory);
            _CurrencyRepository = new CurrencyRepository(databaseFactory);
            _TimeUnitRepository = new TimeUnitRepository(databaseFactory);
            _ProjectCommonRepository = new ProjectCommonRepository(databaseFactory);

        }
        #endregion

        #region "CRUD"
        /// <summary>
        /// Applies no filter of its own and returns what the repository's GetAll yields. The order
        /// is OrderBy descending, then ThenBy ascending. Example: rows (OrderBy 2, ThenBy 1), (5,
        /// 3) and (5, 1) come out as (5, 1), (5, 3), (2, 1).
        /// </summary>
        public IEnumerable<DTOProject> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOProject>>(_ProjectRepository.GetAll().OrderByDescending(a => a.OrderBy).ThenBy(t => t.ThenBy));
        }

        /// <summary>
        /// Keeps projects whose status title is neither Deleted nor Moved, compared for exact
        /// equality rather than with the Contains checks used by the tree-view methods. The sort is
        /// the same as in GetAll.
        /// </summary>
        public IEnumerable<DTOProject> GetAllActive()
        {
            // Each project's ProjectStatus navigation has to be reachable for the title test; the
            // sort runs after the filter.
            return Mapper.Map<IEnumerable<DTOProject>>(_ProjectRepository.GetMany(g=>g.ProjectStatus.Title != "Deleted" && g.ProjectStatus.Title != "Moved").OrderByDescending(a => a.OrderBy).ThenBy(t => t.ThenBy));
        }

        /// <summary>
        /// Get all the Projects By term
        /// </summary>
        /// <param name="term">
        /// The string should contains the Project Title or the Project Description.
        /// If the term is empty string then it returns all Projects
        /// </param>
        /// <returns>List of Projects</returns>
        public IEnumerable<DTOProject> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A term that is null or empty takes every project. Otherwise a project matches when
            // its Title or Description contains the term, and the repository's query decides case
            // handling. Mapping runs before sorting, so the sort below works on DTO properties.
            var data = Mapper.Map<IEnumerable<DTOProject>>(string.IsNullOrEmpty(term) ? _ProjectRepository.GetAll() : _ProjectRepository.GetMany(x => x.Title.Contains(term) || x.Description.Contains(term)));
            // When sortBy is not the empty string, the property name and direction flag go to an
            // OrderBy extension that takes them. Only the empty string falls back to OrderBy
            // descending then ThenBy. A null sortBy is not equal to "", so it takes the first
            // branch.
            return sortBy != "" ? data.OrderBy(sortBy, sortDirection) : data.OrderByDescending(a => a.OrderBy).ThenBy(t => t.ThenBy);
        }

        /// <summary>
        /// Copies the fields one by one instead of calling Mapper, so a field added to the entity
        /// or the DTO is not returned until it is listed here. The entity's CreatedAt goes into the
        /// DTO's CreationAt.
        /// </summary>
        public DTOProject Get(int id)
        {
            // The result is used without a null check. If GetById returns null for an id with no
            // row, the first property read throws NullReferenceException.
            var project = _ProjectRepository.GetById(id);
            return new DTOProject
            {
                RealizedPrdStart = project.RealizedPrdStart,
                AreaId = project.AreaId,
                BenefitSaving = project.BenefitSaving,
                ClosedBy = project.ClosedBy,
                ClosedDate = project.ClosedDate,
                CostCenterId = project.CostCenterId,
                CreatedBy = project.CreatedBy,
                CreationAt = project.CreatedAt,
                CrQaApprovalAt = project.CrQaApprovalAt,
                CrQaApprovalBy = project.CrQaApprovalBy,
                DerivationApprovalAt = project.DerivationApprovalAt,
                DerivationApprovalBy = project.DerivationApprovalBy,
                DerivationReason = project.DerivationReason,
                Description = project.Description,
                DisabledAt = project.DisabledAt,
                DisabledBy = project.DisabledBy,
                EstimatedDevStart = project.EstimatedDevStart,
                EstimatedEffortInHour = project.EstimatedEffortInHour,
                EstimatedPrdStart = project.EstimatedPrdStart,
                EstimatedUatStart = project.EstimatedUatStart,
                HoursByDay = project.HoursByDay,
                Id = project.Id,
                InstanceId = project.InstanceId,
                OrderBy = project.OrderBy,
                Outstanding = project.Outstanding,
                ParentId = project.ParentId,
                PrdApprovalAt = project.PrdApprovalAt,
                PrdApprovalBy = project.PrdApprovalBy,
                ProjectCriticityId = project.ProjectCriticityId,
                ProjectDifficultyId = project.ProjectDifficultyId,
                ProjectManagerId = project.ProjectManagerId,
                ProjectStatusId = project.ProjectStatusId,
                ProjectTypeId = project.ProjectTypeId,
                RealizedDevStart = project.RealizedDevStart,
                RealizedEffortInHour = project.RealizedEffortInHour,
                RealizedUatStart = project.RealizedUatStart,
                SystemId = project.SystemId,
                Target = project.Target,
                ThenBy = project.ThenBy,
                Title = project.Title,
                UatApprovalAt = project.UatApprovalAt,
                UatApprovalBy = project.UatApprovalBy,
                RealizedDevEnd = project.RealizedDevEnd,
                RealizedPrdEnd = project.RealizedPrdEnd,
                RealizedUatEnd = project.RealizedUatEnd,
                PctCompleted = project.PctCompleted,
                ProjectCostCalcMethodId=project.ProjectCostCalcMethodId,
            };

        }

        /// <summary>
        /// Creates a project in three commits. The first saves the project to get its Id, the
        /// second saves the root step to get its Id, and the third saves all copied steps. The
        /// attribute update then runs on the saved project. The user argument is not read; the
        /// creator fields come from the DTO.
        /// </summary>
        public int Add(DTOProject dtoProject, int projectTemplateId, string user)
        {
            // Takes the first status whose title contains Not Started. If no status matches,
            // projectStatus is null, and reading its Id two lines below throws before anything is
            // saved.
            var projectStatus = _ProjectStatusRepository.GetMany(x => x.Title.Contains("Not Started")).FirstOrDefault();
            Domain.Entities.Project project = new Domain.Entities.Project();
            // Only the mapped entity is used. Its status id is then overwritten, so any status the
            // caller put in the DTO is ignored for a new project.
            project = Mapper.Map<Domain.Entities.Project>(dtoProject);
            project.ProjectStatusId = projectStatus.Id;

            _ProjectRepository.Add(project);
            // This first commit must come before the root step is built, because the root step
            // copies project.Id as its ProjectId.
            Save();
            // The root step is committed inside AddProjectStepRoot. Its Id therefore exists before
            // the vital-step branch copies stepRoot.Id into each ParentId.
            var projectStepRoot = AddProjectStepRoot(project, projectStatus);
            // A positive template id copies that template's step tree. A zero or negative id
            // copies the flat vital step list instead. Example: 12 uses template 12's tree, and 0
            // uses the vital steps.
            if (projectTemplateId > 0)
            {
                AddStepsTemplate(projectTemplateId, projectStepRoot, projectStatus);
            }
            else
            {
                AddStepsVitalTemplate(project, projectStepRoot, projectStatus);
            }
            // Commits every step staged by either branch in one go. If this commit fails, the
            // project and its root step are already saved from the earlier commits.
            Save();
            // Runs after the commit so that the attribute update sees the saved steps.
            UpdateProjectAttributes(project);

            // This is the id the database assigned during the first Save, not a value from the
            // DTO.
            return project.Id;
        }

        /// <summary>
        /// Passes only the project id to the common repository, with null for both other arguments.
        /// Both Add and Edit call it after their last Save.
        /// </summary>
        void UpdateProjectAttributes(Domain.Entities.Project project)
        {

            _ProjectCommonRepository.UpdateProjectAttributes(project.Id, null, null);

        }

        /// <summary>
        /// Copies a step template tree depth-first. For each enabled child of the given template,
        /// in OrderBy order, it stages a step linked to the parent step object and then recurses
        /// into that template's children under the new step. Example: root template R has children
        /// A (OrderBy 1) and B (OrderBy 2), and A has child A1; the steps are staged in the order
        /// A, A1, B. Creator and creation time come from the parent step, so they trace back to the
        /// root step and so to the project.
        /// </summary>
        private void AddStepsForTemplateByParent(ProjectStepTemplate projectStepTemplate, ProjectStep projectStepParent, ProjectStatus projectStatus)
        {
            // A template with DisabledAt set is skipped together with its whole subtree, because
            // the recursion never reaches its children. Children with equal OrderBy keep the
            // repository's order.
            var templates = _ProjectStepTemplateRepository.GetMany(x => x.ParentId == projectStepTemplate.Id && x.DisabledAt == null).OrderBy(o => o.OrderBy);
            foreach (var template in templates)
            {
                // Every copied step gets the status that Add passed down, not a status taken from
                // the template. Cost, work, currency and time unit come from the template row
                // itself.
                var step = new ProjectStep
                {
                    EstimatedWorkInHour = template.EstimatedWorkInHour,
                    EstimatedWork = template.EstimatedWork,
                    EstimatedCost = template.EstimatedCost,
                    ThenBy = template.ThenBy,
                    OrderBy = template.OrderBy,
                    CurrencyId = template.CurrencyId,
                    TimeUnitId = template.TimeUnitId,
                    CreatedBy = projectStepParent.CreatedBy,
                    CreationAt = projectStepParent.CreationAt,
                    Name = template.Name,
                    Note = template.Note,
                    Outstanding = template.Outstanding,
                    ProjectStep1 = projectStepParent,
                    ProjectId = projectStepParent.ProjectId,
                    ProjectStepStatusId = projectStatus.Id,
                    Publish = template.Publish,
                    StepType = template.StepType,
                    Testeable = template.Testeable,
                    UnitTestScript = template.UnitTestScript

                };
                // Add only stages the step; nothing here touches the database until Add's second
                // Save.
                _ProjectStepRepository.Add(step);
                // The recursion passes the unsaved step as the parent; the children are linked to it
                // through ProjectStep1, so the single commit in Add sets their ParentId.
                AddStepsForTemplateByParent(template, step, projectStatus);
            }

        }
        /// <summary>
        /// Creates and commits the top step of the project's step tree. It has type R, a null
        /// parent, the project's title as its name, and the project's creator and creation time. It
        /// uses the Hour time unit and the Real currency.
        /// </summary>
        private ProjectStep AddProjectStepRoot(Domain.Entities.Project project, ProjectStatus projectStatus)
        {
            // Despite its name, currencyReal holds the time unit titled Hour. First throws
            // InvalidOperationException when no such row exists; the project itself is already
            // committed at that point.
            var currencyReal = _TimeUnitRepository.GetMany(x => x.Title.Equals("Hour")).First();
            // Finds the currency titled Real. First throws in the same way when no such row
            // exists.
            var currency = _CurrencyRepository.GetMany(x => x.Title.Equals("Real")).First();
            var step = new ProjectStep
            {
                ProjectStepStatusId = projectStatus.Id,
                ParentId = null,
                ProjectId = project.Id,
                Name = project.Title,
                CreatedBy = project.CreatedBy,
                CreationAt = project.CreatedAt,
                StepType = "R",
                CurrencyId = currency.Id,
                TimeUnitId = currencyReal.Id
        };
            _ProjectStepRepository.Add(step);
            // This commit is separate from the later one so that the step has a database Id before
            // AddStepsVitalTemplate reads stepRoot.Id.
            Save();
            // Returns the tracked entity. The template path links children to this object through
            // ProjectStep1 rather than through its Id.
            return step;

        }

        private void AddStepsTemplate(int projectTemplateId, ProjectStep stepRoot, ProjectStatus projectStatus)
        {
            // Takes the first root template, the one with a null ParentId, of the chosen project
            // template; First throws if that template has no root. The root template itself is not
            // copied. The project's own root step takes its place, and only its descendants become
            // steps.
            var projectStepTemplateRoot = _ProjectStepTemplateRepository.GetMany(x => x.ProjectTemplateId == projectTemplateId && x.ParentId == null).First();
            AddStepsForTemplateByParent(projectStepTemplateRoot, stepRoot, projectStatus);
        }

        /// <summary>
        /// Copies every vital step row, in OrderBy order, as a direct child of the root step. The
        /// list is flat, so there is no recursion, and this code does not check DisabledAt. Creator
        /// and creation time come from the project.
        /// </summary>
        private void AddStepsVitalTemplate(Domain.Entities.Project project, ProjectStep stepRoot, ProjectStatus projectStatus)
        {
            var steps = _ProjectTemplateVitalStepRepository.GetAll().OrderBy(o => o.OrderBy);
            foreach (var step in steps)
            {
                var ps = new ProjectStep
                {
                    EstimatedWorkInHour = step.EstimatedWorkInHour,
                    EstimatedWork = step.EstimatedWork,
                    EstimatedCost = step.EstimatedCost,
                    ThenBy = step.ThenBy,
                    OrderBy = step.OrderBy,
                    CurrencyId = step.CurrencyId,
                    TimeUnitId = step.TimeUnitId,
                    CreatedBy = project.CreatedBy,
                    CreationAt = project.CreatedAt,
                    Name = step.Name,
                    Note = step.Note,
                    Outstanding = step.Outstanding,
                    ParentId = stepRoot.Id,
                    ProjectId = project.Id,
                    ProjectStepStatusId = projectStatus.Id,
                    Publish = step.Publish,
                    StepType = step.StepType,
                    Testeable = step.Testeable,
                    UnitTestScript = step.UnitTestScript

                };
                // Stages the step only; Add's second Save commits all of them together.
                _ProjectStepRepository.Add(ps);
               
            }

        }

        /// <summary>
        /// Update the Project
        /// </summary>
        /// <param name="dtoProject">Project.</param>
        public void Edit(DTOProject dtoProject, string user)
        {
            // The entity is built entirely from the DTO, not loaded from the database. The
            // ClosedDate the caller sends is therefore what the close logic below sees and keeps.
            Domain.Entities.Project project = new Domain.Entities.Project();
            project = Mapper.Map<Domain.Entities.Project>(dtoProject);
            // Must run before Update so that the ClosedBy and ClosedDate it sets are part of the
            // saved state. It looks up the status through the ProjectStatusId from the DTO.
            ChangeProjectForCloseStatus(project, user);
            _ProjectRepository.Update(project);
            Save();
            // Attributes are refreshed after the commit so that the update sees the edited row.
            UpdateProjectAttributes(project);

        }

        /// <summary>
        /// Delete the Project
        /// </summary>
        /// <param name="id">Project Identification.</param>
        public void Delete(int id, string user)
        {

            // A soft delete: the row stays in place and only DisabledBy and DisabledAt change.
            // Status and close fields are left as they are.
            var projectToUpdate = _ProjectRepository.GetById(id);

            projectToUpdate.DisabledBy = user;
            // DateTime.Now is the server's local time, not UTC.
            projectToUpdate.DisabledAt = DateTime.Now;
            _ProjectRepository.Update(projectToUpdate);
            Save();
        }

        /// <summary>
        /// Save the data into the database
        /// </summary>
        public void Save()
        {
            // Commits everything staged through repositories on the unit of work's factory. One
            // Add calls this three times: twice directly and once inside AddProjectStepRoot.
            _unitOfWork.Commit();
        }
        #endregion

        #region "New Services"

        /// <summary>
        /// Does a case-insensitive text search over one instance's tree-view rows, then projects
        /// each match to a DTO. The same field copy appears in every tree-view method here, so a
        /// new DTOProjectTreeView field has to be added to each of them.
        /// </summary>
        public IEnumerable<DTOProjectTreeView> GetTreeViewByTerm(string term, string instance)
        {
            // Convert.ToInt32 turns a null instance into 0 and throws FormatException on text that
            // is not a number.
            int instanceId = Convert.ToInt32(instance);
            // Lower-casing the term once, and each field below, makes the match case-insensitive.
            // The term must not be null, because ToLower is called on it before the empty check.
            term = term.ToLower();
            var lee = _ProjectRepository.GetProjectTreeView(instanceId);
            // An empty term keeps every row. Otherwise a row matches when any listed text field,
            // or the string form of CreatedAt, contains the term. CreatedAt.ToString follows the
            // server's current culture, so a date matches by its displayed form. A null text field
            // throws on ToLower.
            var projects = (string.IsNullOrEmpty(term) ? lee : lee.Where(x =>
                    x.Title.ToLower().Contains(term) ||
                    x.OutStanding.ToLower().Contains(term) ||
                    x.Description.ToLower().Contains(term) ||
                    x.ProjectManagerId.ToLower().Contains(term) ||
                    x.CreatedAt.ToString().ToLower().Contains(term) ||
                    x.CreatedBy.ToLower().Contains(term) ||
                    x.AreaName.ToLower().Contains(term) ||
                    x.SystemName.ToLower().Contains(term) ||
                    x.ProjectTypeTitle.ToLower().Contains(term) ||
                    x.ProjectStatusTitle.ToLower().Contains(term) ||
                    x.ProjectCriticityTitle.ToLower().Contains(term) ||
                    x.ProjectDifficultyTitle.ToLower().Contains(term) ||
                    x.InstanceName.ToLower().Contains(term)
                ));

            // The projection is deferred, so filtering, copying and JSON parsing run only when the
            // caller enumerates the result, and again on each enumeration. DemandItemIdByProject
            // holds JSON text that is parsed into a list of prioritization items. A null string
            // there makes DeserializeObject throw ArgumentNullException.
            return projects.Select(x =>

                new DTOProjectTreeView
                {

                    CreatedBy = x.CreatedBy,
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    HierachizedName = x.HierachizedName,
                    Id = x.Id,
                    IsGroupHeader = x.IsGroupHeader,
                    Level = x.Level,
                    OutStanding = x.OutStanding,
                    ParentId = x.ParentId,
                    ProjectManagerId = x.ProjectManagerId,
                    Thread = x.Thread,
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
                    ProjectCriticityBgcolor=x.ProjectCriticityBgcolor,
                    ProjectStatusBgcolor=x.ProjectStatusBgcolor,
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
                    DemandItemByProject = x.DemandItemByProject,
                    DemandItemIdByProject = JsonConvert.DeserializeObject<List<DTOPrioritizationItemInProject>>(x.DemandItemIdByProject),
                    CalculatedPctCompleted=x.CalculatedPctCompleted
                }
            );
        }

        /// <summary>
        /// Combines a case-insensitive term match with one filter per id argument, where 0, null or
        /// empty means that argument does not filter. The term is matched against Id, title,
        /// system, description, dates, acronyms and type, which differs from GetTreeViewByTerm's
        /// fields. Example: systemId 0, areaId 4 and projectStatus {1, 3} keep rows with AreaId 4
        /// and ProjectStatusId 1 or 3, from any system.
        /// </summary>
        public IEnumerable<DTOProjectTreeView> GetTreeViewByFilter(string term, string instance,
                            int systemId, int areaId, string costCenterId, string projectManagerId, int projectTypeId,
                            int projectDifficultyId, int projectCrititicyId, int[] projectStatus)
        {
            // A null instance gives 0 and non-numeric text throws FormatException, as in
            // GetTreeViewByTerm.
            int instanceId = Convert.ToInt32(instance);
            // Lower-cases the term for the case-insensitive match, so a null term throws here.
            term = term.ToLower();
            var lee = _ProjectRepository.GetProjectTreeView(instanceId);
            // Passes the whole unfiltered row set to the log manager for console debug output
            // before filtering.
            _log.LogObjDebug(lee, outputType.Console);
            // ToString on each field turns ids and dates into text, so a term such as an id number
            // or part of a date can match. A negative systemId, areaId, type, difficulty or
            // criticity id matches no row, because neither the == 0 branch nor the > 0 branch
            // holds. A null projectStatus keeps every status, while an empty array drops every
            // row.
            var projects = lee.Where(x =>
                                                (string.IsNullOrEmpty(term) ||
                                                    (
                                                    x.Id.ToString().ToLower().Contains(term) ||
                                                    x.Title.ToString().ToLower().Contains(term) ||
                                                    x.SystemName.ToString().ToLower().Contains(term) ||
                                                    x.Description.ToString().ToLower().Contains(term) ||
                                                    x.OutStanding.ToString().ToLower().Contains(term) ||
                                                    x.CreatedAt.ToString().ToLower().Contains(term) ||
                                                    x.Target.ToString().ToLower().Contains(term) ||
                                                    x.EstimatedDevStart.ToString().ToLower().Contains(term) ||
                                                    x.RealizedDevStart.ToString().ToLower().Contains(term) ||
                                                    x.EstimatedUatStart.ToString().ToLower().Contains(term) ||
                                                    x.RealizedUatStart.ToString().ToLower().Contains(term) ||
                                                    x.EstimatedPrdStart.ToString().ToLower().Contains(term) ||
                                                    x.RealizedPrdStart.ToString().ToLower().Contains(term) ||
                                                    x.ProjectCriticityAcronym.ToString().ToLower().Contains(term) ||
                                                    x.ProjectDifficultyAcronym.ToString().ToLower().Contains(term) ||
                                                    x.ProjectTypeTitle.ToString().ToLower().Contains(term)

                                                    )
                                                 )
                                &&
                                                (

                                                            (systemId == 0 || (systemId > 0 && x.SystemId == systemId)) &&
                                                            (areaId == 0 || (areaId > 0 && x.AreaId == areaId)) &&
                                                            (string.IsNullOrEmpty(projectManagerId) || (!string.IsNullOrEmpty(projectManagerId) && x.ProjectManagerId == projectManagerId)) &&
                                                            (projectDifficultyId == 0 || (projectDifficultyId > 0 && x.ProjectDifficultyId == projectDifficultyId)) &&
                                                            (projectCrititicyId == 0 || (projectCrititicyId > 0 && x.ProjectCriticityId == projectCrititicyId)) &&
                                                            (projectTypeId == 0 || (projectTypeId > 0 && x.ProjectTypeId == projectTypeId)) &&
                                                            (projectStatus == null || (projectStatus != null && projectStatus.Contains(x.ProjectStatusId))) &&
                                                            (string.IsNullOrEmpty(projectManagerId) || (!string.IsNullOrEmpty(projectManagerId) && x.ProjectManagerId == projectManagerId)) &&
                                                            (string.IsNullOrEmpty(costCenterId) || (!string.IsNullOrEmpty(costCenterId) && x.CostCenterId == costCenterId))
                                                )

                );
            // Copies the same fields as GetTreeViewByTerm, including the JSON parse of
            // DemandItemIdByProject, which needs non-null text.
            return projects.Select(x =>

                new DTOProjectTreeView
                {

                    CreatedBy = x.CreatedBy,
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    HierachizedName = x.HierachizedName,
                    Id = x.Id,
                    IsGroupHeader = x.IsGroupHeader,
                    Level = x.Level,
                    OutStanding = x.OutStanding,
                    ParentId = x.ParentId,
                    ProjectManagerId = x.ProjectManagerId,
                    Thread = x.Thread,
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
                    ProjectCriticityBgcolor = x.ProjectCriticityBgcolor,
                    ProjectStatusBgcolor = x.ProjectStatusBgcolor,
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
                    DemandItemByProject = x.DemandItemByProject,
                    DemandItemIdByProject= JsonConvert.DeserializeObject<List<DTOPrioritizationItemInProject>>(x.DemandItemIdByProject),
                    CalculatedPctCompleted=x.CalculatedPctCompleted

                }
            );
        }

        /// <summary>
        /// Works like GetTreeViewByFilter, with two differences. The term is not lower-cased and is
        /// matched against GetTreeViewByTerm's field set. Rows whose status title contains Moved,
        /// Stopped or Deleted are always dropped, before the id filters apply.
        /// </summary>
        public IEnumerable<DTOProjectTreeView> GetOpenedTreeViewByFilter(string term, string instance,
                          int systemId, int areaId, string costCenterId, string projectManagerId, int projectTypeId,
                          int projectDifficultyId, int projectCrititicyId, int[] projectStatus)
        {
            // A null instance gives 0 and non-numeric text throws FormatException.
            int instanceId = Convert.ToInt32(instance);
            // The term is never lower-cased here, so a null term is allowed: IsNullOrEmpty
            // short-circuits before any Contains runs. Matching case follows string.Contains on
            // the raw field values.
            var projects = _ProjectRepository.GetProjectTreeView(instanceId).Where(x =>

                                            (string.IsNullOrEmpty(term) ||
                                                (!string.IsNullOrEmpty(term) && (
                                                x.Title.Contains(term) ||
                                                x.OutStanding.Contains(term) ||
                                                x.Description.Contains(term) ||
                                                x.ProjectManagerId.Contains(term) ||
                                                x.CreatedAt.ToString().Contains(term) ||
                                                x.CreatedBy.Contains(term) ||
                                                x.AreaName.Contains(term) ||
                                                x.SystemName.Contains(term) ||
                                                x.ProjectTypeTitle.Contains(term) ||
                                                x.ProjectStatusTitle.Contains(term) ||
                                                x.ProjectCriticityTitle.Contains(term) ||
                                                x.ProjectDifficultyTitle.Contains(term) ||
                                                x.InstanceName.Contains(term)))) &&
                                    (
                                        (!x.ProjectStatusTitle.Contains("Moved") && !x.ProjectStatusTitle.Contains("Stopped") && !x.ProjectStatusTitle.Contains("Deleted")) &&
                                        (systemId == 0 || (systemId > 0 && x.SystemId == systemId)) &&
                                                            (areaId == 0 || (areaId > 0 && x.AreaId == areaId)) &&
                                                            (string.IsNullOrEmpty(projectManagerId) || (!string.IsNullOrEmpty(projectManagerId) && x.ProjectManagerId == projectManagerId)) &&
                                                                (projectDifficultyId == 0 || (projectDifficultyId > 0 && x.ProjectDifficultyId == projectDifficultyId)) &&
                                                                (projectCrititicyId == 0 || (projectCrititicyId > 0 && x.ProjectCriticityId == projectCrititicyId)) &&
                                                                (projectTypeId == 0 || (projectTypeId > 0 && x.ProjectTypeId == projectTypeId)) &&
                                                            (projectStatus == null || (projectStatus != null && projectStatus.Contains(x.ProjectStatusId))) &&
                                                            (string.IsNullOrEmpty(projectManagerId) || (!string.IsNullOrEmpty(projectManagerId) && x.ProjectManagerId == projectManagerId)) &&
                                                            (string.IsNullOrEmpty(costCenterId) || (!string.IsNullOrEmpty(costCenterId) && x.CostCenterId == costCenterId))
                                    )
                                );
            // Copies the same fields as the other open views; a null DemandItemIdByProject makes
            // the JSON parse throw.
            return projects.Select(x =>

                new DTOProjectTreeView
                {

                    CreatedBy = x.CreatedBy,
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    HierachizedName = x.HierachizedName,
                    Id = x.Id,
                    IsGroupHeader = x.IsGroupHeader,
                    Level = x.Level,
                    OutStanding = x.OutStanding,
                    ParentId = x.ParentId,
                    ProjectManagerId = x.ProjectManagerId,
                    Thread = x.Thread,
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
                    ProjectCriticityBgcolor = x.ProjectCriticityBgcolor,
                    ProjectStatusBgcolor = x.ProjectStatusBgcolor,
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
                    DemandItemByProject = x.DemandItemByProject,
                    DemandItemIdByProject = JsonConvert.DeserializeObject<List<DTOPrioritizationItemInProject>>(x.DemandItemIdByProject),
                    CalculatedPctCompleted=x.CalculatedPctCompleted
                }

            );
        }

        /// <summary>
        /// Starts from the closed rows that the repository returns for the instance and date range.
        /// It then applies the same unlowered term match and id filters as
        /// GetOpenedTreeViewByFilter, without excluding any status title.
        /// </summary>
        public IEnumerable<DTOProjectTreeView> GetClosedTreeViewByFilter(string term, DateTime fromDate, DateTime untilDate, string instance,
                                            int systemId, int areaId, string costCenterId, string projectManagerId, int projectTypeId,
                                            int projectDifficultyId, int projectCrititicyId, int[] projectStatus)
        {
            // A null instance gives 0 and non-numeric text throws FormatException.
            int instanceId = Convert.ToInt32(instance);
            // Which date the range bounds apply to, and whether they are inclusive, is decided
            // inside GetClosedProjectTreeView. This method only passes them through.
            var projects = _ProjectRepository.GetClosedProjectTreeView(instanceId, fromDate, untilDate).Where(x =>

                                            (string.IsNullOrEmpty(term) ||
                                                (!string.IsNullOrEmpty(term) && (
                                                x.Title.Contains(term) ||
                                                x.OutStanding.Contains(term) ||
                                                x.Description.Contains(term) ||
                                                x.ProjectManagerId.Contains(term) ||
                                                x.CreatedAt.ToString().Contains(term) ||
                                                x.CreatedBy.Contains(term) ||
                                                x.AreaName.Contains(term) ||
                                                x.SystemName.Contains(term) ||
                                                x.ProjectTypeTitle.Contains(term) ||
                                                x.ProjectStatusTitle.Contains(term) ||
                                                x.ProjectCriticityTitle.Contains(term) ||
                                                x.ProjectDifficultyTitle.Contains(term) ||
                                                x.InstanceName.Contains(term)))) &&

                                            (systemId == 0 || (systemId > 0 && x.SystemId == systemId)) &&
                                                            (areaId == 0 || (areaId > 0 && x.AreaId == areaId)) &&
                                                            (string.IsNullOrEmpty(projectManagerId) || (!string.IsNullOrEmpty(projectManagerId) && x.ProjectManagerId == projectManagerId)) &&
                                                                (projectDifficultyId == 0 || (projectDifficultyId > 0 && x.ProjectDifficultyId == projectDifficultyId)) &&
                                                                (projectCrititicyId == 0 || (projectCrititicyId > 0 && x.ProjectCriticityId == projectCrititicyId)) &&
                                                                (projectTypeId == 0 || (projectTypeId > 0 && x.ProjectTypeId == projectTypeId)) &&
                                                            (projectStatus == null || (projectStatus != null && projectStatus.Contains(x.ProjectStatusId))) &&
                                                            (string.IsNullOrEmpty(projectManagerId) || (!string.IsNullOrEmpty(projectManagerId) && x.ProjectManagerId == projectManagerId)) &&
                                                            (string.IsNullOrEmpty(costCenterId) || (!string.IsNullOrEmpty(costCenterId) && x.CostCenterId == costCenterId))
                                );
            // Besides the common fields, closed rows copy ClosedDate, ClosedBy and ClosedByName.
            return projects.Select(x =>

                new DTOProjectTreeView
                {

                    CreatedBy = x.CreatedBy,
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    HierachizedName = x.HierachizedName,
                    Id = x.Id,
                    IsGroupHeader = x.IsGroupHeader,
                    Level = x.Level,
                    OutStanding = x.OutStanding,
                    ParentId = x.ParentId,
                    ProjectManagerId = x.ProjectManagerId,
                    Thread = x.Thread,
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
                    ProjectCriticityBgcolor = x.ProjectCriticityBgcolor,
                    ProjectStatusBgcolor = x.ProjectStatusBgcolor,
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
                    DemandItemIdByProject = JsonConvert.DeserializeObject<List<DTOPrioritizationItemInProject>>(x.DemandItemIdByProject),
                    CalculatedPctCompleted=x.CalculatedPctCompleted

                }
            );
        }

        /// <summary>
        /// Returns every tree-view row of the instance, with no filter, copied into DTOs.
        /// </summary>
        public IEnumerable<DTOProjectTreeView> GetAllTreeView(string instance)
        {
            // A null instance gives 0 and non-numeric text throws FormatException.
            int instanceId = Convert.ToInt32(instance);
            var projects = _ProjectRepository.GetProjectTreeView(instanceId);
            return projects.Select(x =>

                new DTOProjectTreeView
                {

                    CreatedBy = x.CreatedBy,
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    HierachizedName = x.HierachizedName,
                    Id = x.Id,
                    IsGroupHeader = x.IsGroupHeader,
                    Level = x.Level,
                    OutStanding = x.OutStanding,
                    ParentId = x.ParentId,
                    ProjectManagerId = x.ProjectManagerId,
                    Thread = x.Thread,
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
                    ProjectCriticityBgcolor = x.ProjectCriticityBgcolor,
                    ProjectStatusBgcolor = x.ProjectStatusBgcolor,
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
                    DemandItemByProject = x.DemandItemByProject,
                    DemandItemIdByProject = JsonConvert.DeserializeObject<List<DTOPrioritizationItemInProject>>(x.DemandItemIdByProject),
                    CalculatedPctCompleted=x.CalculatedPctCompleted
                }
            );

        }

        /// <summary>
        /// Keeps only top-level rows, those with a null ParentId, and leaves out the row with the
        /// given id. Example: for id 7, with rows 7 (top level), 8 (top level) and 9 (child of 8),
        /// only 8 is returned. This copy leaves out DemandItemByProject and DemandItemIdByProject,
        /// so no JSON is parsed and those DTO fields keep their defaults.
        /// </summary>
        public IEnumerable<DTOProjectTreeView> GetAllTreeViewExcept(int id, string instance)
        {
            // A null instance gives 0 and non-numeric text throws FormatException.
            int instanceId = Convert.ToInt32(instance);
            var projects = _ProjectRepository.GetProjectTreeView(instanceId);
            return projects.Where(x => x.Id != id && x.ParentId == null).Select(x =>

                new DTOProjectTreeView
                {

                    CreatedBy = x.CreatedBy,
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    HierachizedName = x.HierachizedName,
                    Id = x.Id,
                    IsGroupHeader = x.IsGroupHeader,
                    Level = x.Level,
                    OutStanding = x.OutStanding,
                    ParentId = x.ParentId,
                    ProjectManagerId = x.ProjectManagerId,
                    Thread = x.Thread,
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
                    ProjectCriticityBgcolor = x.ProjectCriticityBgcolor,
                    ProjectStatusBgcolor = x.ProjectStatusBgcolor,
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
                    CalculatedPctCompleted = x.CalculatedPctCompleted
                }
            );

        }

        /// <summary>
        /// Returns the closed rows for the instance and date range, with no further filter,
        /// including the close fields.
        /// </summary>
        public IEnumerable<DTOProjectTreeView> GetClosedTreeView(DateTime fromDate, DateTime untilDate, string instance)
        {
            // A null instance gives 0 and non-numeric text throws FormatException.
            int instanceId = Convert.ToInt32(instance);
            var projects = _ProjectRepository.GetClosedProjectTreeView(instanceId, fromDate, untilDate);
            return projects.Select(x =>

                new DTOProjectTreeView
                {

                    CreatedBy = x.CreatedBy,
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    HierachizedName = x.HierachizedName,
                    Id = x.Id,
                    IsGroupHeader = x.IsGroupHeader,
                    Level = x.Level,
                    OutStanding = x.OutStanding,
                    ParentId = x.ParentId,
                    ProjectManagerId = x.ProjectManagerId,
                    Thread = x.Thread,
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
                    ProjectCriticityBgcolor = x.ProjectCriticityBgcolor,
                    ProjectStatusBgcolor = x.ProjectStatusBgcolor,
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
                    DemandItemIdByProject = JsonConvert.DeserializeObject<List<DTOPrioritizationItemInProject>>(x.DemandItemIdByProject),
                    CalculatedPctCompleted=x.CalculatedPctCompleted

                }
            );

        }

        /// <summary>
        /// Applies the same top-level, not-this-id filter as GetAllTreeViewExcept, but to closed
        /// rows. Unlike that method, it also copies the close and demand item fields.
        /// </summary>
        public IEnumerable<DTOProjectTreeView> GetClosedTreeViewExcept(int id, string instance)
        {
            int instanceId = Convert.ToInt32(instance);
            // The window is fixed at two years before now up to now. DateTime.Now is read twice, a
            // moment apart, and both bounds are local time.
            var projects = _ProjectRepository.GetClosedProjectTreeView(instanceId, DateTime.Now.AddYears(-2), DateTime.Now);
            return projects.Where(x => x.Id != id && x.ParentId == null).Select(x =>

                new DTOProjectTreeView
                {

                    CreatedBy = x.CreatedBy,
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    HierachizedName = x.HierachizedName,
                    Id = x.Id,
                    IsGroupHeader = x.IsGroupHeader,
                    Level = x.Level,
                    OutStanding = x.OutStanding,
                    ParentId = x.ParentId,
                    ProjectManagerId = x.ProjectManagerId,
                    Thread = x.Thread,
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
                    ProjectCriticityBgcolor = x.ProjectCriticityBgcolor,
                    ProjectStatusBgcolor = x.ProjectStatusBgcolor,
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
                    DemandItemIdByProject = JsonConvert.DeserializeObject<List<DTOPrioritizationItemInProject>>(x.DemandItemIdByProject),
                    CalculatedPctCompleted=x.CalculatedPctCompleted

                }
            );

        }

        /// <summary>
        /// Drops rows whose status title contains Moved, Stopped or Deleted; no other filter
        /// applies. Example: a row with status Stopped is hidden, while Completed and Not Started
        /// rows stay.
        /// </summary>
        public IEnumerable<DTOProjectTreeView> GetOpenedTreeView(string instance)
        {
            // A null instance gives 0 and non-numeric text throws FormatException.
            int instanceId = Convert.ToInt32(instance);
            var projects = _ProjectRepository.GetProjectTreeView(instanceId).Where(x => (
                                            !x.ProjectStatusTitle.Contains("Moved") && !x.ProjectStatusTitle.Contains("Stopped") && !x.ProjectStatusTitle.Contains("Deleted")));
            return projects.Select(x =>

                new DTOProjectTreeView
                {

                    CreatedBy = x.CreatedBy,
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    HierachizedName = x.HierachizedName,
                    Id = x.Id,
                    IsGroupHeader = x.IsGroupHeader,
                    Level = x.Level,
                    OutStanding = x.OutStanding,
                    ParentId = x.ParentId,
                    ProjectManagerId = x.ProjectManagerId,
                    Thread = x.Thread,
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
                    ProjectCriticityBgcolor = x.ProjectCriticityBgcolor,
                    ProjectStatusBgcolor = x.ProjectStatusBgcolor,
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
                    DemandItemIdByProject = JsonConvert.DeserializeObject<List<DTOPrioritizationItemInProject>>(x.DemandItemIdByProject),
                    CalculatedPctCompleted=x.CalculatedPctCompleted

                }
            );
        }

        /// <summary>
        /// For a positive project id, which means an existing project, this offers every status.
        /// For 0 or a negative id, it offers only statuses whose title contains Not Started, which
        /// matches the status Add assigns to a new project.
        /// </summary>
        public IEnumerable<DTOProjectStatus> GetProjectStatusForProject(int projectId)
        {

            var projectSAtuses = projectId > 0 ? _ProjectStatusRepository.GetAll() : _ProjectStatusRepository.GetMany(x => x.Title.Contains("Not Started"));
            return projectSAtuses.Select(x =>
                new DTOProjectStatus
                {

                    Title = x.Title,
                    Active = x.Active,
                    BgColor = x.BgColor,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    DisplayOrder = x.DisplayOrder,
                    Id = x.Id,
                    Weight = x.Weight
                }
            );
        }

        /// <summary>
        /// An id of 0 returns false without a lookup. Any other id, negative ones included, goes to
        /// GetById and then to the title rules in the private overload.
        /// </summary>
        public bool CheckClosedStatusForProject(int projectId)
        {
            if (projectId == 0) return false;
            var project = _ProjectRepository.GetById(projectId);
            // Uses the stored ClosedDate of the loaded project, so Completed counts as closed only
            // when that row already has a close date.
            return CheckClosedStatusForProject(project);
        }

        /// <summary>
        /// Returns true when the project's type title contains Support. An id of 0 returns false
        /// without a lookup, and the type is read through the loaded project's ProjectType
        /// navigation.
        /// </summary>
        public bool CheckSupportTypeForProject(int projectId)
        {
            if (projectId == 0) return false;
            var projectType = _ProjectRepository.GetById(projectId).ProjectType;
            if (projectType.Title.Contains("Support")) return true;
            return false;
        }

        /// <summary>
        /// Judges a status id alone, so Completed counts here without any close date. Unlike the
        /// private project check, it does not count Deleted. An id of 0 returns false.
        /// </summary>
        public bool CheckStatusInClosedDateForProject(int projectStatusId)
        {
            if (projectStatusId == 0) return false;
            var projectStatus = _ProjectStatusRepository.GetById(projectStatusId);
            if (projectStatus.Title.Contains("Moved") || projectStatus.Title.Contains("Stopped") || projectStatus.Title.Contains("Completed")) return true;
            return false;
        }

        /// <summary>
        /// Keeps ClosedBy and ClosedDate in line with the status. While the status counts as
        /// closed, every edit sets ClosedBy to the current user, but ClosedDate is filled only when
        /// it is empty, so the first close date is kept. Any other status clears both fields.
        /// Example: editing a Stopped project whose ClosedDate is already set keeps that date and
        /// records the new user.
        /// </summary>
        private void ChangeProjectForCloseStatus(Domain.Entities.Project project, string user)
        {
            if (CheckClosedStatusForProject(project))
            {
                project.ClosedBy = user;
                if (project.ClosedDate == null)
                {
                    // Local server time becomes the close date only when the DTO did not already
                    // carry one.
                    project.ClosedDate = DateTime.Now;
                }
            }
            else
            {
                project.ClosedBy = null;
                project.ClosedDate = null;
            }
        }

        /// <summary>
        /// Stopped, Moved and Deleted count as closed by their title alone. Completed counts only
        /// when the project already has a ClosedDate. So setting a project to Completed through
        /// Edit, with no ClosedDate in the DTO, counts as not closed, and
        /// ChangeProjectForCloseStatus then clears ClosedBy.
        /// </summary>
        private bool CheckClosedStatusForProject(Domain.Entities.Project project)
        {
            // The status is read without a null check, so a ProjectStatusId that matches no row
            // throws on the title test.
            ProjectStatus projectStatus = _ProjectStatusRepository.GetById(project.ProjectStatusId);
            if (projectStatus.Title.Contains("Stopped") || projectStatus.Title.Contains("Moved") || projectStatus.Title.Contains("Deleted") || (projectStatus.Title.Contains("Completed") && project.ClosedDate.HasValue)) return true;
            return false;
        }

        // Dynamic JSon

        public IEnumerable<string> GetDynamicProjectOpenedViewDrillDown()
        {

            // Serializes each drill-down row to its own JSON string; the StringBuilder wrapper
            // returns that same text. ToList runs the query and serialization at once, unlike the
            // deferred tree-view methods.
            return _ProjectRepository.GetProjectOpenedViewDrillDown().Select(x => new StringBuilder(JsonConvert.SerializeObject(x)).ToString()).ToList();
        }

        public IEnumerable<string> GetDynamicProjectClosedViewDrillDown()
        {

            // Does the same per-row JSON serialization as the opened drill-down, for the closed
            // project drill-down rows, and also runs immediately because of ToList.
            return _ProjectRepository.GetProjectClosedViewDrillDown().Select(x => new StringBuilder(JsonConvert.SerializeObject(x)).ToString()).ToList();
        }

        public IEnumerable<string> GetDynamicSupportClosedViewDrillDown()
        {

            // Does the same per-row JSON serialization, for the closed support drill-down rows,
            // and runs immediately because of ToList.
            return _ProjectRepository.GetSupportClosedViewDrillDown().Select(x => new StringBuilder(JsonConvert.SerializeObject(x)).ToString()).ToList();
        }

        #endregion

    }
}
