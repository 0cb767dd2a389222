/*
 * Runs a per-call WCF service for project step baselines: it lists, searches, reads, adds, edits
 * and disables baseline rows, converting between ProjectStepBaseline entities and
 * DTOProjectStepBaseline objects. List methods return LINQ projections that run when the caller
 * enumerates them; most copy only seven summary fields, while GetProjectStepBaselineByProjectId
 * copies every column. Writes stage a change on the step-baseline repository and finish with Save,
 * which commits the unit of work. Deletion is soft: it stamps the disabling user and time instead
 * of removing the row, and GetAllActive filters on that stamp. Two check methods read
 * ProjectBaseline rows to compare two baselines, and the tree-view method passes through
 * comparison rows built by the repository.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Activation;
using JALNETRA.Common;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.ProjectStepBaseline;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;

#region

#endregion

#endregion

namespace JALNETRA.Services
{
    /// <summary>
    /// With PerCall each request builds its own instance, unit of work and repositories, so
    /// concurrent calls under ConcurrencyMode.Multiple never share these fields.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectStepBaselineService : IProjectStepBaselineService
    {
        /// <summary>
        /// Read only by the two check methods, which look up whole baselines by id.
        /// </summary>
        private readonly IProjectBaselineRepository _ProjectBaselineRepository;
        /// <summary>
        /// Source of every query and target of every write on step-baseline rows in this service.
        /// </summary>
        private readonly IProjectStepBaselineRepository _ProjectStepBaselineRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// The baseline repository, only read from, is built on the unit of work's factory.
        /// </summary>
        public ProjectStepBaselineService(IUnitOfWork unitOfWork, IProjectStepBaselineRepository ProjectStepBaselineRepository)
        {
            this._unitOfWork = unitOfWork;
            this._ProjectStepBaselineRepository = ProjectStepBaselineRepository;
            IDatabaseFactory dbFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._ProjectBaselineRepository = new ProjectBaselineRepository(dbFactory);
        }

        /// <summary>
        /// Creates one DatabaseFactory and shares it among the unit of work and both repositories,
        /// so changes staged on the step-baseline repository are on the factory the unit of work
        /// commits.
        /// </summary>
        public ProjectStepBaselineService()
        {
            var dbFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(dbFactory);
            this._ProjectStepBaselineRepository = new ProjectStepBaselineRepository(dbFactory);
            this._ProjectBaselineRepository = new ProjectBaselineRepository(dbFactory);

        }

        /// <summary>
        /// Returns every row, disabled ones included, carrying only CreationAt, Name, the created
        /// and disabled stamps, Id and ProjectId.
        /// </summary>
        public IEnumerable<DTOProjectStepBaseline> GetAll()
        {
            return _ProjectStepBaselineRepository.GetAll().Select(x => new DTOProjectStepBaseline()
            {
                CreationAt = x.CreationAt,
                Name = x.Name,
                DisabledAt = x.DisabledAt,
                CreatedBy = x.CreatedBy,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                ProjectId = x.ProjectId,

            });
        }

        /// <summary>
        /// A row counts as active while DisabledAt is null; Delete sets it, so deleted rows drop
        /// out here but still appear in GetAll and GetByTerm.
        /// </summary>
        public IEnumerable<DTOProjectStepBaseline> GetAllActive()
        {
            return _ProjectStepBaselineRepository.GetMany(g => g.DisabledAt == null)
                .Select(x => new DTOProjectStepBaseline()
                {
                    CreationAt = x.CreationAt,
                    Name = x.Name,
                    DisabledAt = x.DisabledAt,
                    CreatedBy = x.CreatedBy,
                    DisabledBy = x.DisabledBy,
                    Id = x.Id,
                    ProjectId = x.ProjectId,
                });
        }

        public IEnumerable<DTOProjectStepBaseline> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns all rows; otherwise a row matches when the term occurs
            // in the text of its Id, its Name, its Note or the text form of Outstanding, so term
            // "12" matches Ids 12, 112 and 120 as well as any name containing "12". Note and
            // Outstanding are searched but not copied into the DTO.
            var projectStepBaseline = ((string.IsNullOrEmpty(term))
                                       ? _ProjectStepBaselineRepository.GetAll()
                                       : _ProjectStepBaselineRepository.GetMany(x => x.Id.ToString().Contains(term) ||
                                                                                     x.Name.Contains(term) ||
                                                                                     x.Note.Contains(term) ||
                                                                                     x.Outstanding.ToString()
                                                                                         .Contains(term)))

                .Select(x => new DTOProjectStepBaseline()
                {
                    CreationAt = x.CreationAt,
                    Name = x.Name,
                    DisabledAt = x.DisabledAt,
                    CreatedBy = x.CreatedBy,
                    DisabledBy = x.DisabledBy,
                    Id = x.Id,
                    ProjectId = x.ProjectId,
                });

            // A non-empty sortBy is passed with sortDirection to the OrderBy overload that takes a
            // column name; otherwise rows come newest CreationAt first, and rows created at the
            // same moment are ordered by Name, so "Alpha" precedes "Beta".
            if (sortBy != "")
            {
                return projectStepBaseline.OrderBy(sortBy, sortDirection);
            }

            return projectStepBaseline.OrderByDescending(a => a.CreationAt).ThenBy(t => t.Name);
        }

        /// <summary>
        /// Returns the same seven summary fields as the list methods; cost, schedule, status and
        /// hierarchy columns are not copied.
        /// </summary>
        public DTOProjectStepBaseline Get(int id)
        {
            ProjectStepBaseline x = _ProjectStepBaselineRepository.GetById(id);

            return new DTOProjectStepBaseline()
            {
                CreationAt = x.CreationAt,
                Name = x.Name,
                DisabledAt = x.DisabledAt,
                CreatedBy = x.CreatedBy,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                ProjectId = x.ProjectId,
            };
        }

        /// <summary>
        /// Copies every DTO field, Id included, into a new entity, then adds it and commits at
        /// once.
        /// </summary>
        public void Add(DTOProjectStepBaseline dtoProjectStepBaseline)
        {
            var projectStepBaseline = new ProjectStepBaseline()
            {
                CreationAt = dtoProjectStepBaseline.CreationAt,
                Name = dtoProjectStepBaseline.Name,
                DisabledAt = dtoProjectStepBaseline.DisabledAt,
                CreatedBy = dtoProjectStepBaseline.CreatedBy,
                DisabledBy = dtoProjectStepBaseline.DisabledBy,
                Id = dtoProjectStepBaseline.Id,
                ProjectId = dtoProjectStepBaseline.ProjectId,
                BaselineId = dtoProjectStepBaseline.BaselineId,
                Outstanding = dtoProjectStepBaseline.Outstanding,
                CalculatedPctCompleted = dtoProjectStepBaseline.CalculatedPctCompleted,
                CurrencyId = dtoProjectStepBaseline.CurrencyId,
                EndDate = dtoProjectStepBaseline.EndDate,
                EstimatedCost = dtoProjectStepBaseline.EstimatedCost,
                EstimatedCostDate = dtoProjectStepBaseline.EstimatedCostDate,
                EstimatedCostRationale = dtoProjectStepBaseline.EstimatedCostRationale,
                EstimatedWork = dtoProjectStepBaseline.EstimatedWork,
                EstimatedWorkInHour = dtoProjectStepBaseline.EstimatedWorkInHour,
                IsManualSchedule = dtoProjectStepBaseline.IsManualSchedule,
                Note = dtoProjectStepBaseline.Note,
                OrderBy = dtoProjectStepBaseline.OrderBy,
                ParentId = dtoProjectStepBaseline.ParentId,
                ProjectStepId = dtoProjectStepBaseline.ProjectStepId,
                ProjectStepStatusId = dtoProjectStepBaseline.ProjectStepStatusId,
                Publish = dtoProjectStepBaseline.Publish,
                RealizedCost = dtoProjectStepBaseline.RealizedCost,
                RealizedWorkInHour = dtoProjectStepBaseline.RealizedWorkInHour,
                ResourcePctCompleted = dtoProjectStepBaseline.ResourcePctCompleted,
                StartDate = dtoProjectStepBaseline.StartDate,
                StepType = dtoProjectStepBaseline.StepType,
                Testeable = dtoProjectStepBaseline.Testeable,
                ThenBy = dtoProjectStepBaseline.ThenBy,
                TimeUnitId = dtoProjectStepBaseline.TimeUnitId,
                UnitTestScript = dtoProjectStepBaseline.UnitTestScript,
            };
            _ProjectStepBaselineRepository.Add(projectStepBaseline);
            Save();
        }

        /// <summary>
        /// The row is kept, stamped with the given user and the server's local time from
        /// DateTime.Now, then updated and committed; afterwards GetAllActive leaves it out while
        /// GetAll still returns it.
        /// </summary>
        public void Delete(int id, string user)
        {
            ProjectStepBaseline projectStepBaseline = _ProjectStepBaselineRepository.GetById(id);
            projectStepBaseline.DisabledBy = user;
            projectStepBaseline.DisabledAt = DateTime.Now;
            _ProjectStepBaselineRepository.Update(projectStepBaseline);
            Save();
        }

        /// <summary>
        /// Unlike Delete, the entity is built from the DTO rather than loaded, so every column
        /// handed to Update, the created and disabled stamps included, takes the DTO's value;
        /// nothing is read from storage first, so the caller supplies the complete record.
        /// </summary>
        public void Edit(DTOProjectStepBaseline dtoProjectStepBaseline)
        {
            var projectStepBaseline = new ProjectStepBaseline()
            {
                CreationAt = dtoProjectStepBaseline.CreationAt,
                Name = dtoProjectStepBaseline.Name,
                DisabledAt = dtoProjectStepBaseline.DisabledAt,
                CreatedBy = dtoProjectStepBaseline.CreatedBy,
                DisabledBy = dtoProjectStepBaseline.DisabledBy,
                Id = dtoProjectStepBaseline.Id,
                ProjectId = dtoProjectStepBaseline.ProjectId,
                BaselineId = dtoProjectStepBaseline.BaselineId,
                Outstanding = dtoProjectStepBaseline.Outstanding,
                CalculatedPctCompleted = dtoProjectStepBaseline.CalculatedPctCompleted,
                CurrencyId = dtoProjectStepBaseline.CurrencyId,
                EndDate = dtoProjectStepBaseline.EndDate,
                EstimatedCost = dtoProjectStepBaseline.EstimatedCost,
                EstimatedCostDate = dtoProjectStepBaseline.EstimatedCostDate,
                EstimatedCostRationale = dtoProjectStepBaseline.EstimatedCostRationale,
                EstimatedWork = dtoProjectStepBaseline.EstimatedWork,
                EstimatedWorkInHour = dtoProjectStepBaseline.EstimatedWorkInHour,
                IsManualSchedule = dtoProjectStepBaseline.IsManualSchedule,
                Note = dtoProjectStepBaseline.Note,
                OrderBy = dtoProjectStepBaseline.OrderBy,
                ParentId = dtoProjectStepBaseline.ParentId,
                ProjectStepId = dtoProjectStepBaseline.ProjectStepId,
                ProjectStepStatusId = dtoProjectStepBaseline.ProjectStepStatusId,
                Publish = dtoProjectStepBaseline.Publish,
                RealizedCost = dtoProjectStepBaseline.RealizedCost,
                RealizedWorkInHour = dtoProjectStepBaseline.RealizedWorkInHour,
                ResourcePctCompleted = dtoProjectStepBaseline.ResourcePctCompleted,
                StartDate = dtoProjectStepBaseline.StartDate,
                StepType = dtoProjectStepBaseline.StepType,
                Testeable = dtoProjectStepBaseline.Testeable,
                ThenBy = dtoProjectStepBaseline.ThenBy,
                TimeUnitId = dtoProjectStepBaseline.TimeUnitId,
                UnitTestScript = dtoProjectStepBaseline.UnitTestScript,

            };
            _ProjectStepBaselineRepository.Update(projectStepBaseline);
            Save();
        }

        /// <summary>
        /// Commits all staged changes through the unit of work; Add, Delete and Edit each end with
        /// it, so each is its own commit.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Unlike the other list methods this copies every column, and it does not skip disabled
        /// rows.
        /// </summary>
        public IEnumerable<DTOProjectStepBaseline> GetProjectStepBaselineByProjectId(int projectId)
        {
            return _ProjectStepBaselineRepository.GetMany(x => x.ProjectId == projectId).Select(x => new DTOProjectStepBaseline()
            {
                CreationAt = x.CreationAt,
                Name = x.Name,
                DisabledAt = x.DisabledAt,
                CreatedBy = x.CreatedBy,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                ProjectId = x.ProjectId,
                BaselineId = x.BaselineId,
                Outstanding = x.Outstanding,
                CalculatedPctCompleted = x.CalculatedPctCompleted,
                CurrencyId = x.CurrencyId,
                EndDate = x.EndDate,
                EstimatedCost = x.EstimatedCost,
                EstimatedCostDate = x.EstimatedCostDate,
                EstimatedCostRationale = x.EstimatedCostRationale,
                EstimatedWork = x.EstimatedWork,
                EstimatedWorkInHour = x.EstimatedWorkInHour,
                IsManualSchedule = x.IsManualSchedule,
                Note = x.Note,
                OrderBy = x.OrderBy,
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
                ThenBy = x.ThenBy,
                TimeUnitId = x.TimeUnitId,
                UnitTestScript = x.UnitTestScript,
            });
        }

        /// <summary>
        /// The repository builds the comparison rows for the project and the two baseline ids; the
        /// fields suffixed 1 and 2, their Diff fields, Level and HierachizedName are copied
        /// unchanged, so any computation of those values happens in the repository.
        /// </summary>
        public IEnumerable<DTOProjectStepBaselineTreeView> GetProjectStepBaselineTreeView(int projectId, int baselineIdA, int baselineIdB)
        {
            return _ProjectStepBaselineRepository.GetProjectStepBaselineTreeView(projectId, baselineIdA, baselineIdB).
                Select(x => new DTOProjectStepBaselineTreeView()
                {
                    Active = x.Active,
                    BaselineId1 = x.BaselineId1,
                    BaselineId2 = x.BaselineId2,
                    CalculatedPctCompleted1 = x.CalculatedPctCompleted1,
                    CalculatedPctCompleted2 = x.CalculatedPctCompleted2,
                    CalculatedPctCompletedDiff = x.CalculatedPctCompletedDiff,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    CurrencyId = x.CurrencyId,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    EstimatedCost1 = x.EstimatedCost1,
                    EstimatedCost2 = x.EstimatedCost2,
                    EstimatedCostDate = x.EstimatedCostDate,
                    EstimatedCostDiff = x.EstimatedCostDiff,
                    EstimatedCostRationale = x.EstimatedCostRationale,
                    EstimatedWork1 = x.EstimatedWork1,
                    EstimatedWork2 = x.EstimatedWork2,
                    EstimatedWorkDiff = x.EstimatedWorkDiff,
                    EstimatedWorkInHour1 = x.EstimatedWorkInHour1,
                    EstimatedWorkInHour2 = x.EstimatedWorkInHour2,
                    EstimatedWorkInHourDiff = x.EstimatedWorkInHourDiff,
                    HierachizedName = x.HierachizedName,
                    Id = x.Id,
                    IsGroupHeader = x.IsGroupHeader,
                    Level = x.Level,
                    Name = x.Name,
                    OrderBy = x.OrderBy,
                    ParentId = x.ParentId,
                    ProjectId = x.ProjectId,
                    ProjectStepId = x.ProjectStepId,
                    ProjectStepStatus2Title = x.ProjectStepStatus2Title,
                    ProjectStepStatusATitle = x.ProjectStepStatusATitle,
                    ProjectStepStatusId1 = x.ProjectStepStatusId1,
                    ProjectStepStatusId2 = x.ProjectStepStatusId2,
                    RealizedCost1 = x.RealizedCost1,
                    RealizedCost2 = x.RealizedCost2,
                    RealizedCostDiff = x.RealizedCostDiff,
                    RealizedWorkInHour1 = x.RealizedWorkInHour1,
                    RealizedWorkInHour2 = x.RealizedWorkInHour2,
                    RealizedWorkInHourDiff = x.RealizedWorkInHourDiff,
                    ResourcePctCompleted1 = x.ResourcePctCompleted1,
                    ResourcePctCompleted2 = x.ResourcePctCompleted2,
                    ResourcePctCompletedDiff = x.ResourcePctCompletedDiff,
                    StepType = x.StepType,
                    ThenBy = x.ThenBy,
                    TimeUnitId = x.TimeUnitId,
                    ProjectStepStatusBgColor1 = x.ProjectStepStatusBgColor1,
                    ProjectStepStatusBgColor2 = x.ProjectStepStatusBgColor2,
                    Status = x.Status,
                    StatusBgColor = x.StatusBgColor
                });
        }

        /// <summary>
        /// Returns true only when both ids resolve to baselines with different Ids: ids 5 and 5
        /// give false, ids 5 and 7 give true when both rows exist, and a null lookup for either id
        /// gives false.
        /// </summary>
        public bool CheckNotEqualBaseline(int baselineIdA, int baselineIdB)
        {
            ProjectBaseline baselineA = _ProjectBaselineRepository.GetById(baselineIdA);
            ProjectBaseline baselineB = _ProjectBaselineRepository.GetById(baselineIdB);
            if (baselineA != null && baselineB != null && baselineA.Id != baselineB.Id)
            {
                return true;
            }
            return false;
        }

        //Check snapshot of baseline B > baseline A
        public bool CheckSnapshotTimeBaseline(int baselineIdA, int baselineIdB)
        {
            ProjectBaseline baselineA = _ProjectBaselineRepository.GetById(baselineIdA);
            ProjectBaseline baselineB = _ProjectBaselineRepository.GetById(baselineIdB);
            // The comparison is strict, so equal snapshot times give false, as does a null lookup
            // for either id; argument order matters, since swapping A and B flips the result
            // whenever the two times differ.
            if (baselineA != null && baselineB != null && baselineB.SnapshotTime > baselineA.SnapshotTime)
            {
                return true;
            }
            return false;
        }
        
    }
}
