/*
 * Serves project baselines over WCF: it lists, searches, reads, adds, edits and disables baseline
 * records, and takes a snapshot of a project's steps. Mapping between entities and DTOs is written
 * out field by field in each method. SetBaseline creates and commits the baseline row first, then
 * copies every step of the project into step-baseline rows tied to that baseline's Id and commits
 * again. Disabling sets DisabledAt and DisabledBy instead of removing the row, and GetAllActive
 * keeps only rows whose DisabledAt is null.
 */
using JALNETRA.DataTransfer.ProjectBaseline;
using JALNETRA.Domain.Entities;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Services.Mappings;
using JALNETRA.Data.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Transactions;

namespace JALNETRA.Services
{
    /// <summary>
    /// Per-call instancing gives each request its own repositories and unit of work when the
    /// parameterless constructor is used.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectBaselineService : IProjectBaselineService
    {
        #region Attributes

        readonly IProjectRepository _ProjectRepository;
        readonly IProjectBaselineRepository _ProjectBaselineRepository;
        readonly IProjectStepBaselineRepository _ProjectStepBaselineRepository;
        readonly IProjectStepRepository _ProjectStepRepository;
        readonly IUnitOfWork _unitOfWork;

        #endregion

        #region Constructor

        /// <summary>
        /// Only the baseline repository and unit of work are supplied here; the other repositories
        /// are built on the unit of work's factory, so Save commits what they change.
        /// </summary>
        public ProjectBaselineService(IUnitOfWork unitOfWork, IProjectBaselineRepository ProjectBaselineRepository)
        {
            _unitOfWork = unitOfWork;
            _ProjectBaselineRepository = ProjectBaselineRepository;
            IDatabaseFactory factory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _ProjectRepository = new ProjectRepository(factory);
            _ProjectStepRepository = new ProjectStepRepository(factory);
            _ProjectStepBaselineRepository = new ProjectStepBaselineRepository(factory);
        }
        /// <summary>
        /// All five collaborators share one new DatabaseFactory, which lets a single Save commit
        /// baseline and step-baseline rows together.
        /// </summary>
        public ProjectBaselineService()
        {
            IDatabaseFactory factory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(factory);
            _ProjectBaselineRepository = new ProjectBaselineRepository(factory);

            _ProjectRepository = new ProjectRepository(factory);
            _ProjectStepBaselineRepository = new ProjectStepBaselineRepository(factory);
            _ProjectStepRepository = new ProjectStepRepository(factory);
        }

        #endregion

        #region CRUD Methods

        /// <summary>
        /// Lists every baseline, including disabled ones, mapped field by field to DTOs.
        /// </summary>
        public IEnumerable<DTOProjectBaseline> GetAll()
        {
            var result = _ProjectBaselineRepository.GetAll().Select(x => new DTOProjectBaseline
            {              
                CreationAt = x.CreationAt,
                Name = x.Name,
                DisabledAt = x.DisabledAt,
                SnapshotTime = x.SnapshotTime,
                CreatedBy = x.CreatedBy,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                ProjectId = x.ProjectId,
                Rationale = x.Rationale
            });

            return result;
        }

        /// <summary>
        /// A baseline counts as active while DisabledAt is null; Delete is what moves a row out of
        /// this state.
        /// </summary>
        public IEnumerable<DTOProjectBaseline> GetAllActive()
        {
            var result = _ProjectBaselineRepository.GetMany(g=> g.DisabledAt == null).Select(x => new DTOProjectBaseline
            {
                CreationAt = x.CreationAt,
                Name = x.Name,
                DisabledAt = x.DisabledAt,
                SnapshotTime = x.SnapshotTime,
                CreatedBy = x.CreatedBy,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                ProjectId = x.ProjectId,
                Rationale = x.Rationale
            });

            return result;
        }

        /// <summary>
        /// An empty or null term returns all baselines, including disabled ones. Otherwise a row
        /// matches when the term occurs in the text of Id, Name, Rationale or SnapshotTime, so the
        /// term "12" matches both Id 12 and Id 112.
        /// </summary>
        public IEnumerable<DTOProjectBaseline> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            var query =
                (string.IsNullOrEmpty(term) ?
                _ProjectBaselineRepository.GetAll().Select(x => new DTOProjectBaseline
                {
                    CreationAt = x.CreationAt,
                    Name = x.Name,
                    DisabledAt = x.DisabledAt,
                    SnapshotTime = x.SnapshotTime,
                    CreatedBy = x.CreatedBy,
                    DisabledBy = x.DisabledBy,
                    Id = x.Id,
                    ProjectId = x.ProjectId,
                    Rationale = x.Rationale
                }):
                _ProjectBaselineRepository.GetMany(x =>
                    x.Id.ToString().Contains(term)
                    || x.Name.Contains(term)
                    || x.Rationale.Contains(term)
                    || x.SnapshotTime.ToString().Contains(term)

                ).Select(x => new DTOProjectBaseline
                {
                    CreationAt = x.CreationAt,
                    Name = x.Name,
                    DisabledAt = x.DisabledAt,
                    SnapshotTime = x.SnapshotTime,
                    CreatedBy = x.CreatedBy,
                    DisabledBy = x.DisabledBy,
                    Id = x.Id,
                    ProjectId = x.ProjectId,
                    Rationale = x.Rationale
                }));

            // A null sortBy is not equal to "", so it also takes the named-column branch. Only the
            // empty string falls back to the default order: newest CreationAt first, with ties
            // broken by Name.
            return (sortBy != "") ?
                             query.OrderBy(sortBy, sortDirection) :
                             query.OrderByDescending(a => a.CreationAt).ThenBy(t => t.Name);

        }

        /// <summary>
        /// Reads one baseline by key and copies its nine fields into a DTO.
        /// </summary>
        public DTOProjectBaseline Get(int id)
        {
            var item = _ProjectBaselineRepository.GetById(id);
            return new DTOProjectBaseline
            {
                CreationAt = item.CreationAt,
                Name = item.Name,
                DisabledAt = item.DisabledAt,
                SnapshotTime = item.SnapshotTime,
                CreatedBy = item.CreatedBy,
                DisabledBy = item.DisabledBy,
                Id = item.Id,
                ProjectId = item.ProjectId,
                Rationale = item.Rationale
            };
        }

        /// <summary>
        /// Id is copied from the DTO along with the other fields, and the row is committed at once.
        /// </summary>
        public void Add(DTOProjectBaseline dtoProjectBaseline)
        {
            var mapped = new ProjectBaseline
            {
                CreationAt = dtoProjectBaseline.CreationAt,
                Name = dtoProjectBaseline.Name,
                DisabledAt = dtoProjectBaseline.DisabledAt,
                SnapshotTime = dtoProjectBaseline.SnapshotTime,
                CreatedBy = dtoProjectBaseline.CreatedBy,
                DisabledBy = dtoProjectBaseline.DisabledBy,
                Id = dtoProjectBaseline.Id,
                ProjectId = dtoProjectBaseline.ProjectId,
                Rationale = dtoProjectBaseline.Rationale
            };

            _ProjectBaselineRepository.Add(mapped);
            Save();
        }

        /// <summary>
        /// Performs a soft delete: the row stays stored, and only DisabledBy and DisabledAt change,
        /// with DisabledAt set to the current local time. This hides the row from GetAllActive but
        /// not from GetAll, GetByTerm or GetProjectBaselineByProjectId.
        /// </summary>
        public void Delete(int id, string user)
        {
            ProjectBaseline mapped = _ProjectBaselineRepository.GetById(id);

            mapped.DisabledBy = user;
            mapped.DisabledAt = DateTime.Now;

            _ProjectBaselineRepository.Update(mapped);
            Save();
        }

        /// <summary>
        /// The entity is rebuilt entirely from the DTO, so the caller must send back the stored
        /// CreatedBy, CreationAt and any other field it does not mean to change, since each one is
        /// overwritten by the DTO value.
        /// </summary>
        public void Edit(DTOProjectBaseline dtoProjectBaseline)
        {
            var mapped = new ProjectBaseline
            {
                CreationAt = dtoProjectBaseline.CreationAt,
                Name = dtoProjectBaseline.Name,
                DisabledAt = dtoProjectBaseline.DisabledAt,
                SnapshotTime = dtoProjectBaseline.SnapshotTime,
                CreatedBy = dtoProjectBaseline.CreatedBy,
                DisabledBy = dtoProjectBaseline.DisabledBy,
                Id = dtoProjectBaseline.Id,
                ProjectId = dtoProjectBaseline.ProjectId,
                Rationale = dtoProjectBaseline.Rationale
            };
            _ProjectBaselineRepository.Update(mapped);
            Save();
        }

        /// <summary>
        /// Commits every pending change in the unit of work, whichever repository made it.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();

        }

        #endregion

        /// <summary>
        /// Takes a snapshot of a project: one new baseline row, then one ProjectStepBaseline per
        /// step of the project, each carrying the step's values and the baseline's Id. If the
        /// project is not found, the method returns without writing anything.
        /// </summary>
        public void SetBaseline(int projectId, string name, string rationale, string user)
        {
            var project = _ProjectRepository.GetById(projectId);
            if (project == null)
                return;

            var bl = new ProjectBaseline();
            bl.CreationAt = DateTime.Now;
            bl.CreatedBy = user;
            bl.ProjectId = projectId;
            bl.Name = name;
            bl.Rationale = rationale;
            bl.SnapshotTime = DateTime.Now;
            _ProjectBaselineRepository.Add(bl);
            // This commit runs before the step loop, which reads bl.Id for each step row.
            Save();

            // Steps are not filtered on DisabledAt here, so disabled steps are copied too, keeping
            // their DisabledAt and DisabledBy.
            var steps = _ProjectStepRepository.GetMany(x => x.ProjectId == projectId);
            foreach(var s in steps)
            {
                var sib = new ProjectStepBaseline();
                sib.ProjectId = projectId;
                sib.BaselineId = bl.Id;
                sib.CalculatedPctCompleted = s.CalculatedPctCompleted;
                sib.CreatedBy = user;
                sib.CreationAt = DateTime.Now;
                sib.CurrencyId = s.CurrencyId;
                sib.EndDate = s.EndDate;
                sib.EstimatedCost = s.EstimatedCost;
                sib.EstimatedCostDate = s.EstimatedCostDate;
                sib.EstimatedCostRationale = s.EstimatedCostRationale;
                sib.EstimatedWork = s.EstimatedWork;
                sib.EstimatedWorkInHour = s.EstimatedWorkInHour;
                sib.IsManualSchedule = s.IsManualSchedule;
                sib.ParentId = s.ParentId;
                sib.Name = s.Name;
                sib.Note = s.Note;
                // A null OrderBy or ThenBy on a step becomes 0 in the snapshot; for example, a
                // step with OrderBy null and ThenBy 3 is stored as 0 and 3.
                sib.OrderBy = s.OrderBy ?? 0;
                sib.Outstanding = s.Outstanding;
                sib.DisabledAt = s.DisabledAt;
                sib.DisabledBy = s.DisabledBy;
                sib.ProjectStepId = s.Id;
                sib.ProjectStepStatusId = s.ProjectStepStatusId;
                sib.Publish = s.Publish;
                sib.RealizedCost = s.RealizedCost;
                sib.RealizedWorkInHour = s.RealizedWorkInHour;
                sib.ResourcePctCompleted = s.ResourcePctCompleted;
                sib.StartDate = s.StartDate;
                sib.StepType = s.StepType;
                sib.Testeable = s.Testeable;
                sib.ThenBy = s.ThenBy ?? 0;
                sib.TimeUnitId = s.TimeUnitId;
                sib.UnitTestScript = s.UnitTestScript;
                _ProjectStepBaselineRepository.Add(sib);
            }

            // This second commit persists the step rows added in the loop; the baseline row was
            // committed separately before them.
            Save();
        }

        /// <summary>
        /// Filters only on ProjectId, so disabled baselines are included.
        /// </summary>
        public IEnumerable<DTOProjectBaseline> GetProjectBaselineByProjectId(int projectId)
        {
            var result = _ProjectBaselineRepository
                .GetMany(x => x.ProjectId == projectId)
                .Select(x => new DTOProjectBaseline
                {
                    CreationAt = x.CreationAt,
                    Name = x.Name,
                    DisabledAt = x.DisabledAt,
                    SnapshotTime = x.SnapshotTime,
                    CreatedBy = x.CreatedBy,
                    DisabledBy = x.DisabledBy,
                    Id = x.Id,
                    ProjectId = x.ProjectId,
                    Rationale = x.Rationale
                });

            return result;
        }

        /// <summary>
        /// Returns the step rows of every baseline of the project, not of a single one; callers can
        /// tell the baselines apart by BaselineId.
        /// </summary>
        public IEnumerable<DTOProjectStepBaseline> GetProjectStepBaselineByProjectId(int projectId)
        {
            var result = _ProjectStepBaselineRepository
                .GetMany(x => x.ProjectId == projectId)
                .Select(x => new DTOProjectStepBaseline
                {
                    ProjectId = x.ProjectId,
                    UnitTestScript = x.UnitTestScript,
                    TimeUnitId = x.TimeUnitId,
                    BaselineId = x.BaselineId,
                    CalculatedPctCompleted = x.CalculatedPctCompleted,
                    CreatedBy = x.CreatedBy,
                    CreationAt = x.CreationAt,
                    CurrencyId = x.CurrencyId,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    EndDate = x.EndDate,
                    EstimatedCost = x.EstimatedCost,
                    EstimatedCostDate = x.EstimatedCostDate,
                    EstimatedCostRationale = x.EstimatedCostRationale,
                    EstimatedWork = x.EstimatedWork,
                    EstimatedWorkInHour = x.EstimatedWorkInHour,
                    Id = x.Id,
                    IsManualSchedule = x.IsManualSchedule,
                    Name = x.Name,
                    Note = x.Note,
                    OrderBy = x.OrderBy,
                    Outstanding = x.Outstanding,
                    ParentId = x.ParentId,
                    ProjectStepId = x.ProjectStepId,
                    ProjectStepStatusId = x.ProjectStepStatusId,
                    Publish = x.Publish,
                    RealizedCost = x.RealizedCost,
                    RealizedWorkInHour = x.RealizedWorkInHour,
                    ResourcePctCompleted = x.ResourcePctCompleted,
                    StartDate = x.StartDate,
                    StepType = x.StepType,
                    Testeable = x.Testeable,
                    ThenBy = x.ThenBy
                });

            return result;
        }
    }
}
