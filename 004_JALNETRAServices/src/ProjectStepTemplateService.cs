/*
 * Implements a per-call WCF service for project step templates. The steps form a tree through
 * ParentId inside one ProjectTemplateId, and AutoMapper turns entities into DTOs and DTOs back
 * into entities. Siblings are ordered by OrderBy values spaced ten apart. Add and Edit renumber
 * the target parent's siblings, save, then roll estimated work up through every ancestor in hours.
 * Delete only disables the step and all its descendants with a status whose title contains
 * "Deleted", then renumbers the remaining siblings and rolls the totals up again. Changes are
 * committed through the unit of work, and the write methods call Save more than once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Linq.Expressions;
using AutoMapper;
using JALNETRA.Data;
using JALNETRA.DataTransfer.ProjectStepTemplate;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Services.Mappings;

namespace JALNETRA.Services
{
    /// <summary>
    /// With PerCall each request gets a fresh instance, so the repositories and unit of work held
    /// in the fields below live for one call only.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectStepTemplateService : IProjectStepTemplateService
    {
        private readonly IProjectStepTemplateRepository _ProjectStepTemplateRepository;
        /// <summary>
        /// Used only to read time unit conversions to and from the unit titled "Hour" when
        /// estimated work is rolled up.
        /// </summary>
        private readonly ITimeUnitRepository _TimeUnitRepository;
        /// <summary>
        /// Used only by Delete to find the status whose title contains "Deleted".
        /// </summary>
        private readonly IProjectStatusRepository _ProjectStatusRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Spacing between sibling OrderBy values: positions 1, 2, 3 become 10, 20, 30, and a new
        /// item is offered the current maximum plus 10.
        /// </summary>
        private const int ProjectStepTemplateOrder = 10;
        /// <summary>
        /// The time unit and status repositories are built on the database factory taken from the
        /// injected unit of work, so they work in that unit of work's context.
        /// </summary>
        public ProjectStepTemplateService(IUnitOfWork unitOfWork, IProjectStepTemplateRepository ProjectStepTemplateRepository)
        {
            _unitOfWork = unitOfWork;
            _ProjectStepTemplateRepository = ProjectStepTemplateRepository;
            IDatabaseFactory databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _TimeUnitRepository = new TimeUnitRepository(databaseFactory);
            _ProjectStatusRepository = new ProjectStatusRepository(databaseFactory);
        }

        /// <summary>
        /// Parameterless constructor for hosting: one new database factory backs the unit of work
        /// and all three repositories.
        /// </summary>
        public ProjectStepTemplateService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _ProjectStepTemplateRepository = new ProjectStepTemplateRepository(databaseFactory);
            _TimeUnitRepository = new TimeUnitRepository(databaseFactory);
            _ProjectStatusRepository = new ProjectStatusRepository(databaseFactory);
        }

        /// <summary>
        /// Sorts by OrderBy descending, then ThenBy ascending, before mapping.
        /// </summary>
        public IEnumerable<DTOProjectStepTemplate> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOProjectStepTemplate>>(_ProjectStepTemplateRepository.GetAll()
                                                                                        .OrderByDescending(a => a.OrderBy)
                                                                                        .ThenBy(t => t.ThenBy));
        }
        /// <summary>
        /// A null or empty term returns every step; otherwise a step matches when Name or Note
        /// contains the term. Any sortBy other than the empty string, including null, goes to the
        /// OrderBy extension with sortDirection. With an empty sortBy the default order of GetAll
        /// applies.
        /// </summary>
        public IEnumerable<DTOProjectStepTemplate> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            IEnumerable<DTOProjectStepTemplate>             list=Mapper.Map<IEnumerable<DTOProjectStepTemplate>>(string.IsNullOrEmpty(term) 
                                                                                                ? _ProjectStepTemplateRepository.GetAll()
                                                                                                : _ProjectStepTemplateRepository.GetMany(x => (x.Name.Contains(term) || x.Note.Contains(term))));
            if (sortBy != "")
            {
                return list.OrderBy(sortBy, sortDirection);
            }
            return list.OrderByDescending(a => a.OrderBy)
                       .ThenBy(t => t.ThenBy); 
        }

        public DTOProjectStepTemplate Get(int id)
        {
            return Mapper.Map<DTOProjectStepTemplate>(_ProjectStepTemplateRepository.GetById(id));
        }

        /// <summary>
        /// Looks up a stored step with the DTO's Id. For a new DTO this lookup is normally empty,
        /// which makes ChangeOrdersInParent treat the step as new and push siblings at or after its
        /// OrderBy down.
        /// </summary>
        public int Add(DTOProjectStepTemplate dtoProjectStepTemplate)
        {
            var oldProjectStepTemplate = _ProjectStepTemplateRepository.GetById(dtoProjectStepTemplate.Id);
            var ProjectStepTemplate = new ProjectStepTemplate();
            ProjectStepTemplate = Mapper.Map<ProjectStepTemplate>(dtoProjectStepTemplate);
            
            // Renumbering runs before the new step is added, so the sibling query it issues does
            // not include the new row.
            ChangeOrdersInParent(ProjectStepTemplate, oldProjectStepTemplate);

            _ProjectStepTemplateRepository.Add(ProjectStepTemplate);
            // The first commit stores the new step, so the roll-up's sibling query reads it
            // together with its siblings. The second commit stores the updated ancestor totals.
            Save();

            UpdateEstimatedWorkInAllParent(ProjectStepTemplate);
            Save();
            
            return ProjectStepTemplate.Id;
        }

        /// <summary>
        /// First throws when no status title contains "Deleted". The step is not removed; it is
        /// marked disabled by user and time and given that status.
        /// </summary>
        public void Delete(int id, string user)
        {
            var projectToDelete = _ProjectStatusRepository.GetMany(x => x.Title.Contains("Deleted")).First();
            var ProjectStepTemplate = _ProjectStepTemplateRepository.GetById(id);
            ProjectStepTemplate.DisabledBy = user;
            ProjectStepTemplate.DisabledAt = DateTime.Now;
            ProjectStepTemplate.ProjectStepStatusId = projectToDelete.Id;
            _ProjectStepTemplateRepository.Update(ProjectStepTemplate);

            // Gives every descendant the same disabling user and status, recursively, before
            // anything is committed.
            InactiveAllChildrens(ProjectStepTemplate);

            // This commit has to come before renumbering: the sibling queries filter on DisabledAt
            // == null, and only after it do they leave out the deleted step and its subtree.
            Save();

            // Closes the gap among the remaining active siblings by renumbering them 10, 20, 30
            // and so on. The descendants were all disabled above, so the recursive sibling queries
            // under the deleted step find no active rows.
            ChangeOrdersForAllChildrens(ProjectStepTemplate);

            // Recomputes the parent's hours from the remaining active siblings only, then
            // continues up to the root.
            UpdateEstimatedWorkInAllParent(ProjectStepTemplate);
            Save();

        }

        /// <summary>
        /// Edit keeps the stored StepType, renumbers siblings under the new parent, and when the
        /// parent changed also closes the gap and fixes the totals under the old parent.
        /// </summary>
        public int Edit(DTOProjectStepTemplate dtoProjectStepTemplate)
        {
            var oldProjectStepTemplate = _ProjectStepTemplateRepository.GetById(dtoProjectStepTemplate.Id);
            // The old ParentId is captured before the mapped values replace the stored ones,
            // because the old parent chain needs work after the move.
            var oldParentId = oldProjectStepTemplate.ParentId;
            var ProjectStepTemplate = new ProjectStepTemplate();
            ProjectStepTemplate = Mapper.Map<ProjectStepTemplate>(dtoProjectStepTemplate);
            // The DTO carries no step type: the stored one stays.
            ProjectStepTemplate.StepType = oldProjectStepTemplate.StepType;

            // When the parent changed, null is passed so the step is placed like a new arrival in
            // its new parent. Example: moving into a parent with children at 10 and 20 with
            // OrderBy 20 makes the child at 20 become 30.
            ChangeOrdersInParent(ProjectStepTemplate, oldParentId != ProjectStepTemplate.ParentId ? null : oldProjectStepTemplate);

            _ProjectStepTemplateRepository.Update(oldProjectStepTemplate, ProjectStepTemplate);

            // Rolls the hours up the new parent chain; the same Save then commits the renumbering
            // and the totals together.
            UpdateEstimatedWorkInAllParent(ProjectStepTemplate);
            Save();

            // Runs only when the step had a parent and left it. A step moved away from the root
            // position (old parent null) gets no renumbering of the old siblings.
            if (oldParentId.HasValue && oldParentId != ProjectStepTemplate.ParentId)
            {
                // Because of the Save above, the moved step no longer matches this query; the
                // remaining children of the old parent are read in OrderBy order.
                var oldSiblings = _ProjectStepTemplateRepository.GetMany(x => x.ParentId == oldParentId &&
                                                                             x.ProjectTemplateId == ProjectStepTemplate.ProjectTemplateId &&
                                                                             x.DisabledAt == null)
                                                                .OrderBy(o => o.OrderBy);
                // Renumbers the old siblings from position 1, giving 10, 20, 30 and so on, which
                // closes the hole left by the moved step.
                ChangeOrdersDown(ProjectStepTemplate, oldSiblings, 1);

                // This entity carries only Id, the old ParentId and the template id. The roll-up
                // uses only ParentId and ProjectTemplateId and reads the siblings and the parent
                // from the store, so totals are recomputed from the old parent upward.
                UpdateEstimatedWorkInAllParent(new ProjectStepTemplate { Id = ProjectStepTemplate.Id, ParentId = oldParentId, ProjectTemplateId = ProjectStepTemplate.ProjectTemplateId });
                Save();
            }

            return ProjectStepTemplate.Id;
        }

        /// <summary>
        /// Commits every pending change of the unit of work in one call; no service method commits
        /// on its own without it.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Matching ignores case: the term is lower-cased once, and Name, the status title and the
        /// text of EstimatedWorkInHour are lower-cased per row. A null or empty term keeps every
        /// row. Each row is copied field by field into a new DTO.
        /// </summary>
        public IEnumerable<DTOProjectStepTemplateTreeView> GetTreeViewByTerm(string term, int projectTemplateId)
        {
            term = term?.ToLower();
            return _ProjectStepTemplateRepository.GetProjectStepTemplateTreeView(projectTemplateId)
                                                 .Where(x => string.IsNullOrEmpty(term) ||
                                                             (x.Name.ToLower().Contains(term) ||
                                                              x.ProjectStepStatusTitle.ToLower().Contains(term) ||
                                                              x.EstimatedWorkInHour.ToString().ToLower().Contains(term)))
                                                              .Select(x => new DTOProjectStepTemplateTreeView()
                                                              {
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
                                                                  Resource = x.Resource
                                                              });
        }

        /// <summary>
        /// Returns the tree rows a step may be moved under. For a root step (ParentId null) the
        /// list is empty. An id that is not found goes on with the full filter.
        /// </summary>
        public IEnumerable<DTOProjectStepTemplateTreeView> GetTreeViewExceptBy(int id, int projectTemplateId)
        {
            var ProjectStepTemplate = _ProjectStepTemplateRepository.GetById(id);

            if (ProjectStepTemplate != null)
            {
                if (ProjectStepTemplate.ParentId == null)
                {
                    return new List<DTOProjectStepTemplateTreeView>();
                }
            }
            // The lambda gives the child ids of a parent, with no filter on template or
            // DisabledAt, so disabled children are also walked.
            List<int> descendantIds = DataExtensions.GetDescendantIds(id, parentId => _ProjectStepTemplateRepository.GetMany(p => p.ParentId == parentId).Select(p => p.Id));
            // The first part keeps rows that are neither the step itself nor one of its direct
            // children; the ParentId == null branch adds nothing beyond that. Rows whose Id is in
            // descendantIds are then dropped. Example: for step 5 with child 7 and grandchild 9,
            // row 5 fails the Id test, row 7 fails the ParentId test, and row 9 is dropped only
            // through descendantIds.
            return _ProjectStepTemplateRepository.GetProjectStepTemplateTreeView(projectTemplateId).Where(x => ((x.Id != id && x.ParentId != id) || (x.Id != id && x.ParentId == null)) && !descendantIds.Contains((int)x.Id)).Select(x => new DTOProjectStepTemplateTreeView()
            {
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
                Resource = x.Resource
            });
        }

        /// <summary>
        /// Lists the active children of parentId in this template by OrderBy, each labelled "order
        /// - name". For id 0 a "New Item" entry is appended at the end of the list.
        /// </summary>
        public IEnumerable<DTOProjectStepTemplateOrder> GetWithOrdersByParent(int id, int projectTemplateId, int parentId)
        {
            var projectStepTemplateOrders = _ProjectStepTemplateRepository.GetMany(x => x.ProjectTemplateId == projectTemplateId &&
                                                                                        x.ParentId == parentId && x.DisabledAt == null).OrderBy(o => o.OrderBy)
                                                                 .Select(x => new DTOProjectStepTemplateOrder()
                                                                   {
                                                                       Id = x.Id,
                                                                       Name = $"{x.OrderBy} - {x.Name}",
                                                                       OrderBy = x.OrderBy,
                                                                       ParentId = x.ParentId,
                                                                       ProjectId = x.ProjectTemplateId,
                                                                       ThenBy = x.ThenBy
                                                                   }).ToList();

            if (id == 0)
            {
                // Example: siblings at 10, 20 and 30 give a maximum of 30, so the new entry is "40
                // - New Item". If Max yields no value, the order falls back to 10.
                int? tempOrder = projectStepTemplateOrders.Max(m => m.OrderBy);
                int order = tempOrder.HasValue ? tempOrder.Value + ProjectStepTemplateOrder : ProjectStepTemplateOrder;

                projectStepTemplateOrders.Add(new DTOProjectStepTemplateOrder()
                {
                    Name = $"{order} - New Item",
                    OrderBy = order,
                    ParentId = parentId,
                    ThenBy = 0,
                    ProjectId = projectTemplateId,
                    Id = 0
                });
            }
            return  projectStepTemplateOrders;
        }

        /// <summary>
        /// Stores the flag as "Y" or "N" and commits at once.
        /// </summary>
        public void ChangePublish(int id, bool publish)
        {
            var ProjectStepTemplate = _ProjectStepTemplateRepository.GetById(id);
            ProjectStepTemplate.Publish = publish ? "Y" : "N";
            _ProjectStepTemplateRepository.Update(ProjectStepTemplate);
            Save();
        }

        /// <summary>
        /// Same "Y"/"N" encoding and immediate commit as ChangePublish.
        /// </summary>
        public void ChangeTesteable(int id, bool testeable)
        {
            var ProjectStepTemplate = _ProjectStepTemplateRepository.GetById(id);
            ProjectStepTemplate.Testeable = testeable ? "Y" : "N";
            _ProjectStepTemplateRepository.Update(ProjectStepTemplate);
            Save();
        }

        /// <summary>
        /// Returns false when any requested step is a root, or has StepType "H", "E", "P" or "R".
        /// Otherwise it returns true, which includes an empty array and ids that match no step.
        /// </summary>
        public bool CheckProjectStepsTemplateNotDelete(int[] projectStepTemplateIds)
        {
            var ProjectStepTemplates = _ProjectStepTemplateRepository.GetMany(x => projectStepTemplateIds.Contains(x.Id));
            if (ProjectStepTemplates.Any(x => x.ParentId == null))
            {
                //the root cannot be deleted
                return false;
            }
            if (ProjectStepTemplates.Any(x => x.StepType == "H" || x.StepType == "E" || x.StepType == "P" || x.StepType == "R"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Renumbers the active siblings under the step's target parent around its requested
        /// OrderBy. Only Update calls are made here; the caller commits. The step itself is skipped
        /// by Id, so it keeps its requested OrderBy unless no sibling lies before it.
        /// </summary>
        private void ChangeOrdersInParent(ProjectStepTemplate ProjectStepTemplate, ProjectStepTemplate oldProjectStepTemplate)
        {
            var ProjectStepTemplates = _ProjectStepTemplateRepository.GetMany(x => x.ProjectTemplateId == ProjectStepTemplate.ProjectTemplateId &&
                                                                                   x.ParentId == ProjectStepTemplate.ParentId && 
                                                                                    x.DisabledAt == null)
                                                                     .OrderBy(o => o.OrderBy);

            // goingDown means an existing step moved to a larger OrderBy. goingUpOrNew covers a
            // new step (old is null) and a move to a smaller OrderBy.
            bool goingDown = oldProjectStepTemplate != null && oldProjectStepTemplate.OrderBy < ProjectStepTemplate.OrderBy;
            bool goingUpOrNew = oldProjectStepTemplate == null || oldProjectStepTemplate.OrderBy > ProjectStepTemplate.OrderBy;

            if (oldProjectStepTemplate != null && oldProjectStepTemplate.OrderBy == ProjectStepTemplate.OrderBy)
            {
                //No need to change the step order
                return;
            }

            // For an upward move or a new step, a sibling already at the target value is pushed
            // down. For a downward move only the siblings strictly after the target are pushed.
            var ProjectStepTemplatesDown = goingUpOrNew
                                       ? ProjectStepTemplates.Where(x => x.OrderBy >= ProjectStepTemplate.OrderBy)
                                       : ProjectStepTemplates.Where(x => x.OrderBy > ProjectStepTemplate.OrderBy);

            // For a downward move, siblings up to and including the target value are packed above
            // the step.
            var ProjectStepTemplatesTop = goingDown
                                      ? ProjectStepTemplates.Where(x => x.OrderBy <= ProjectStepTemplate.OrderBy)
                                      : ProjectStepTemplates.Where(x => x.OrderBy < ProjectStepTemplate.OrderBy);

            // With nothing before it, the step is moved to 10. This has to happen before the next
            // line, because the start position for the Down group is derived from the step's
            // OrderBy.
            if (ProjectStepTemplatesTop.Count() == 0)
            {
                ProjectStepTemplate.OrderBy = ProjectStepTemplateOrder;
            }

            // Example: A=10, B=20, C=30 and a new step at 20. Down is B and C, Top is A, and the
            // start position is 20/10+1=3, so B=30 and C=40. Then Top gives A=10, leaving A10,
            // new20, B30, C40. Integer division means a target of 25 also starts the Down group at
            // 30.
            ChangeOrdersDown(ProjectStepTemplate, ProjectStepTemplatesDown, (ProjectStepTemplate.OrderBy / ProjectStepTemplateOrder) + 1);

            // Example of a downward move: B goes from 20 to 30 among A=10, B=20, C=30. Down is
            // empty and Top holds A, B and C with B skipped, so A=10, C=20, B=30.
            ChangeOrdersTop(ProjectStepTemplate, ProjectStepTemplatesTop);
        }

        /// <summary>
        /// Gives the listed siblings consecutive multiples of 10, starting at stepPositionDown
        /// times 10. The position advances only for rows other than the reference step, so there
        /// are no gaps where that step is skipped.
        /// </summary>
        private void ChangeOrdersDown(ProjectStepTemplate ProjectStepTemplate, IEnumerable<ProjectStepTemplate> ProjectStepTemplatesDown, int stepPositionDown)
        {
            foreach (var dtoChildren in ProjectStepTemplatesDown)
            {
                if (dtoChildren.Id != ProjectStepTemplate.Id)
                {
                    dtoChildren.OrderBy = CalculateOrder(stepPositionDown, ProjectStepTemplateOrder);
                    _ProjectStepTemplateRepository.Update(dtoChildren);

                    stepPositionDown++;
                }
            }
        }

        /// <summary>
        /// Packs the listed siblings into 10, 20, 30 and so on, from position 1 and skipping the
        /// reference step.
        /// </summary>
        private void ChangeOrdersTop(ProjectStepTemplate ProjectStepTemplate, IEnumerable<ProjectStepTemplate> ProjectStepTemplatesTop)
        {
            if (ProjectStepTemplatesTop.Count() > 0)
            {
                int stepPositionTop = 1;
                foreach (var dtoChildren in ProjectStepTemplatesTop)
                {
                    if (dtoChildren.Id != ProjectStepTemplate.Id)
                    {
                        dtoChildren.OrderBy = CalculateOrder(stepPositionTop, ProjectStepTemplateOrder);
                        _ProjectStepTemplateRepository.Update(dtoChildren);

                        stepPositionTop++;
                    }
                }
            }
        }

        /// <summary>
        /// The parameter hides the class constant; each caller passes the constant, so the result
        /// is position times 10.
        /// </summary>
        private int CalculateOrder(int stepPosition, int ProjectStepTemplateOrder)
        {
            return stepPosition * ProjectStepTemplateOrder;
        }

        private int CalculateStepPosition(int ProjectStepTemplateOrderInitial, int ProjectStepTemplateOrder)
        {
            return ProjectStepTemplateOrderInitial / ProjectStepTemplateOrder;
        }

        /// <summary>
        /// Walks up the tree recursively. At each level it sums the hours of all active siblings,
        /// including the step itself, and stores the sum on the parent. Each sibling's hours are
        /// first recomputed from EstimatedWork and its unit. The parent's hours are then converted
        /// into its own unit, the parent is updated, and the walk repeats from the parent until a
        /// step with no parent is reached.
        /// </summary>
        private void UpdateEstimatedWorkInAllParent(ProjectStepTemplate ProjectStepTemplate)
        {
            decimal newEstimatedWork = 0.0m;

            // At the root nothing is summed: the given step's hours are only converted into its
            // own unit and applied to the stored root. This is also where the recursion ends.
            if (ProjectStepTemplate.ParentId == null)
            {
                var root = _ProjectStepTemplateRepository.GetById(ProjectStepTemplate.Id);
                CalculateEstimatedWork(ProjectStepTemplate);
                _ProjectStepTemplateRepository.Update(root, ProjectStepTemplate);
                return;
            }

            var ProjectStepTemplates = _ProjectStepTemplateRepository.GetMany(x => x.ParentId == ProjectStepTemplate.ParentId && 
                                                                                   x.ProjectTemplateId == ProjectStepTemplate.ProjectTemplateId && 
                                                                                    x.DisabledAt == null);

            var ProjectStepTemplateParent = _ProjectStepTemplateRepository.GetById(ProjectStepTemplate.ParentId.Value);

            // Example: a sibling with 2 units whose conversion to Hour has Factor 8 gives 16
            // hours, and a sibling with 4 in a unit with no conversion gives 4. The parent gets 20
            // hours. If the parent's unit has a conversion from Hour with Factor 0.125, its
            // EstimatedWork becomes 2.5.
            foreach (var rscAssignment in ProjectStepTemplates)
            {
                CalculateEstimatedWorkInHour(rscAssignment);
                newEstimatedWork += rscAssignment.EstimatedWorkInHour;
            }

            ProjectStepTemplateParent.EstimatedWorkInHour = newEstimatedWork;

            CalculateEstimatedWork(ProjectStepTemplateParent);
            _ProjectStepTemplateRepository.Update(ProjectStepTemplateParent);

            UpdateEstimatedWorkInAllParent(ProjectStepTemplateParent);
        }

        /// <summary>
        /// Converts hours into the step's own unit using the conversion from "Hour" into that unit.
        /// If there is no such conversion, the hour value is copied unchanged.
        /// </summary>
        private void CalculateEstimatedWork(ProjectStepTemplate ProjectStepTemplate)
        {
            var timeUnitConversion = GetTimeUnitConversionFromHour(ProjectStepTemplate.TimeUnitId);

            if (timeUnitConversion != null)
            {
                ProjectStepTemplate.EstimatedWork = timeUnitConversion.Factor * ProjectStepTemplate.EstimatedWorkInHour;
            }
            else
            {
                ProjectStepTemplate.EstimatedWork = ProjectStepTemplate.EstimatedWorkInHour;
            }
        }

        /// <summary>
        /// The reverse of CalculateEstimatedWork: EstimatedWork times the factor of the unit's
        /// conversion to "Hour", or copied unchanged when there is none.
        /// </summary>
        private void CalculateEstimatedWorkInHour(ProjectStepTemplate ProjectStepTemplate)
        {
            var timeUnitConversion = GetTimeUnitConversionToHour(ProjectStepTemplate.TimeUnitId);

            if (timeUnitConversion != null)
            {
                ProjectStepTemplate.EstimatedWorkInHour = timeUnitConversion.Factor * ProjectStepTemplate.EstimatedWork;
            }
            else
            {
                ProjectStepTemplate.EstimatedWorkInHour = ProjectStepTemplate.EstimatedWork;
            }
        }

        /// <summary>
        /// Searches the conversions that start at this unit and takes the first one whose target
        /// unit is titled "Hour".
        /// </summary>
        private TimeUnitConversion GetTimeUnitConversionToHour(int timeUnitId)
        {
            return _TimeUnitRepository.GetById(timeUnitId).TimeUnitConversion_FromTimeUnitId.
                                                           FirstOrDefault(x => x.TimeUnit_ToTimeUnitId.Title == "Hour");
        }

        /// <summary>
        /// Searches the conversions that end at this unit and takes the first one whose source unit
        /// is titled "Hour".
        /// </summary>
        private TimeUnitConversion GetTimeUnitConversionFromHour(int timeUnitId)
        {
            return _TimeUnitRepository.GetById(timeUnitId).TimeUnitConversion_ToTimeUnitId.
                                                           FirstOrDefault(x => x.TimeUnit_FromTimeUnitId.Title == "Hour");
        }

        /// <summary>
        /// Marks the step as updated, then gives every direct child the step's DisabledBy and
        /// status and a fresh DateTime.Now. It recurses, so each child is marked updated in turn.
        /// Children are found by ParentId alone, with no filter on template or on already disabled
        /// rows.
        /// </summary>
        private void InactiveAllChildrens(ProjectStepTemplate ProjectStepTemplate)
        {
            _ProjectStepTemplateRepository.Update(ProjectStepTemplate);
            foreach (var rscAssignment in _ProjectStepTemplateRepository.GetMany(p => p.ParentId == ProjectStepTemplate.Id))
            {
                rscAssignment.DisabledAt = DateTime.Now;
                rscAssignment.DisabledBy = ProjectStepTemplate.DisabledBy;
                rscAssignment.ProjectStepStatusId = ProjectStepTemplate.ProjectStepStatusId;
                InactiveAllChildrens(rscAssignment);
            }
        }

        private void UpdateProjectAttributesForAllChildrens(ProjectStepTemplate ProjectStepTemplate)
        {
            foreach (var rscAssignment in _ProjectStepTemplateRepository.GetMany(p => p.ParentId == ProjectStepTemplate.Id))
            {
                UpdateProjectAttributesForAllChildrens(rscAssignment);
            }
        }

        /// <summary>
        /// Renumbers the given step's active siblings in this template to 10, 20 and so on,
        /// skipping the step by Id, then repeats the same work for each of its direct children.
        /// </summary>
        private void ChangeOrdersForAllChildrens(ProjectStepTemplate ProjectStepTemplate)
        {
            var ProjectStepTemplates = _ProjectStepTemplateRepository.GetMany(x => x.ParentId == ProjectStepTemplate.ParentId && 
                                                                              x.ProjectTemplateId == ProjectStepTemplate.ProjectTemplateId && 
                                                                              x.DisabledAt == null)
                                                                     .OrderBy(o => o.OrderBy);

            ChangeOrdersDown(ProjectStepTemplate, ProjectStepTemplates, 1);

            foreach (var rscAssignment in _ProjectStepTemplateRepository.GetMany(p => p.ParentId == ProjectStepTemplate.Id))
            {
                ChangeOrdersForAllChildrens(rscAssignment);
            }
        }

    }
}
