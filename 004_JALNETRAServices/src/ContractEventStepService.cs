/*
 * Keeps the ordered tree of steps that belong to a contract event and serves it as a per-call WCF
 * service: it reads steps as DTOs, searches them by text, and adds, edits and soft-deletes them.
 * Sibling steps under one parent and event are numbered in steps of ten. Adds, edits and deletes
 * run the private reorder helpers, which rewrite the StepOrder of the affected siblings through
 * the repository before Save commits the unit of work. Deleting a step disables it and its
 * descendants rather than removing rows, and then renumbers the active siblings.
 */
using AutoMapper;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Base;
using JALNETRA.Services.Mappings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using JALNETRA.Data;
using System.Linq.Expressions;

namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ContractEventStepService : ServiceBase, IContractEventStepService
    {
        private readonly IContractEventStepRepository _ContractEventStepRepository;
        private readonly ITimeUnitRepository _TimeUnitRepository;
        private readonly IContractEventStepStatusRepository _ContractEventStepStatusRepository;

        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Gap between consecutive sibling StepOrder values; slot n in a parent gets n × 10, so the
        /// first three siblings hold 10, 20 and 30.
        /// </summary>
        private const int ContractEventStepOrder = 10;
        /// <summary>
        /// Takes the unit of work and step repository from the caller and builds the status
        /// repository on the unit of work's own database factory, so status reads go through the
        /// same context that Save commits.
        /// </summary>
        public ContractEventStepService(IUnitOfWork unitOfWork, IContractEventStepRepository ContractEventStepRepository)
        {
            this._unitOfWork = unitOfWork;
            this._ContractEventStepRepository = ContractEventStepRepository;
            IDatabaseFactory dbFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._ContractEventStepStatusRepository = new ContractEventStepStatusRepository(dbFactory);
        }
        /// <summary>
        /// Builds its own database factory and shares it between the unit of work and every
        /// repository, so entities changed through any repository are written by the single Commit
        /// in Save.
        /// </summary>
        public ContractEventStepService()
        {
            var dbFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(dbFactory);
            this._ContractEventStepRepository = new ContractEventStepRepository(dbFactory);
            this._TimeUnitRepository = new TimeUnitRepository(dbFactory);
            this._ContractEventStepStatusRepository = new ContractEventStepStatusRepository(dbFactory);
        }


        /// <summary>
        /// Returns every step, highest StepOrder first, mapped to DTOs through AutoMapper.
        /// </summary>
        public IEnumerable<DTOContractEventStep> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOContractEventStep>>(_ContractEventStepRepository.GetAll().OrderByDescending(a => a.StepOrder));
        }





        /// <summary>
        /// A null or empty term returns all steps; otherwise a step matches when its Name or Note
        /// contains the term. Rows are projected field by field into DTOs.
        /// </summary>
        public IEnumerable<DTOContractEventStep> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            var result = (string.IsNullOrEmpty(term) ? _ContractEventStepRepository.GetAll() : _ContractEventStepRepository.GetMany(x => x.Name.Contains(term)
                                                                                                                || x.Note.Contains(term)))
                .Select(x => new DTOContractEventStep()
                {
                    ContractEventId = x.ContractEventId,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    EventStepStatusId = x.EventStepStatusId,
                    Id = x.Id,
                    Name = x.Name,
                    Note = x.Note,
                    ParentId = x.ParentId,
                    StepOrder = x.StepOrder,
                    StepType = x.StepType,
                    Target = x.Target
                });

            // Any sortBy other than the empty string goes to the string-named OrderBy extension
            // with the given direction; an empty one falls back to StepOrder descending, as in
            // GetAll.
            return (sortBy != "" ? result.OrderBy(sortBy, sortDirection) : result.OrderByDescending(a => a.StepOrder));
        }

        public DTOContractEventStep Get(int id)
        {
            var c = _ContractEventStepRepository.GetById(id);

            return new DTOContractEventStep()
            {
                ContractEventId = c.ContractEventId,
                CreatedAt = c.CreatedAt,
                CreatedBy = c.CreatedBy,
                DisabledAt = c.DisabledAt,
                DisabledBy = c.DisabledBy,
                EventStepStatusId = c.EventStepStatusId,
                Id = c.Id,
                Name = c.Name,
                Note = c.Note,
                ParentId = c.ParentId,
                StepOrder = c.StepOrder,
                StepType = c.StepType,
                Target = c.Target
            };
        }

        /// <summary>
        /// Stores a new step under its parent and returns its Id as read after the commit. StepType
        /// is always written as "R" whatever the DTO holds.
        /// </summary>
        public int Add(DTOContractEventStep dtoContractEventStep)
        {
            // Looked up by the DTO's Id so that ChangeOrdersInParent can tell a move from an
            // insertion; when nothing is found the step counts as new and its siblings are shifted
            // to make room.
            var oldContractEventStep = _ContractEventStepRepository.GetById(dtoContractEventStep.Id);
            var ContractEventStep = new ContractEventStep()
            {
                Name = dtoContractEventStep.Name,
                Id = dtoContractEventStep.Id,
                Target = dtoContractEventStep.Target,
                StepType = "R",
                ParentId = dtoContractEventStep.ParentId,
                StepOrder = dtoContractEventStep.StepOrder,
                Note = dtoContractEventStep.Note,
                ContractEventId = dtoContractEventStep.ContractEventId,
                CreatedAt = dtoContractEventStep.CreatedAt,
                CreatedBy = dtoContractEventStep.CreatedBy,
                DisabledAt = dtoContractEventStep.DisabledAt,
                DisabledBy = dtoContractEventStep.DisabledBy,
                EventStepStatusId = dtoContractEventStep.EventStepStatusId
            };

            try
            {
                // Siblings are renumbered before the new entity is added, and both sets of changes
                // go out in the one commit below.
                ChangeOrdersInParent(ContractEventStep, oldContractEventStep);
                _ContractEventStepRepository.Add(ContractEventStep);


                Save();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ContractEventStep.Id;
        }

        /// <summary>
        /// Soft-deletes a step: it takes the first status whose Title contains "Deleted", records
        /// who disabled the step and when, and passes the same values down to every descendant.
        /// </summary>
        public void Delete(int id, string user)
        {
            // First throws if no status title contains "Deleted", so such a status has to exist
            // before any delete can succeed.
            var ContractEventStepStatus = _ContractEventStepStatusRepository.GetMany(x => x.Title.Contains("Deleted")).First();


            var ContractEventStep = _ContractEventStepRepository.GetById(id);
            ContractEventStep.DisabledBy = user;
            ContractEventStep.DisabledAt = DateTime.Now;
            ContractEventStep.EventStepStatusId = ContractEventStepStatus.Id;
            _ContractEventStepRepository.Update(ContractEventStep);

            InactiveAllChildrens(ContractEventStep);

            // The disabled rows are committed first, so that the sibling queries in
            // ChangeOrdersForAllChildrens, which keep only rows with DisabledAt == null, see the
            // step and its subtree as disabled.
            Save();

            // Closes the gap: the remaining active siblings of the deleted step are renumbered 10,
            // 20, 30 and so on, and the second commit writes those orders.
            ChangeOrdersForAllChildrens(ContractEventStep);

            Save();

        }

        /// <summary>
        /// Replaces a stored step with the DTO's values and returns its Id. Siblings in the target
        /// parent are reordered around the new StepOrder first; if the parent changed, the siblings
        /// left behind are renumbered in a second commit.
        /// </summary>
        public int Edit(DTOContractEventStep dtoContractEventStep)
        {
            var oldContractEventStep = _ContractEventStepRepository.GetById(dtoContractEventStep.Id);

            var ContractEventStep = new ContractEventStep()
            {
                Name = dtoContractEventStep.Name,
                Id = dtoContractEventStep.Id,
                Target = dtoContractEventStep.Target,
                StepType = "R",
                ParentId = dtoContractEventStep.ParentId,
                StepOrder = dtoContractEventStep.StepOrder,
                Note = dtoContractEventStep.Note,
                ContractEventId = dtoContractEventStep.ContractEventId,
                CreatedAt = dtoContractEventStep.CreatedAt,
                CreatedBy = dtoContractEventStep.CreatedBy,
                DisabledAt = dtoContractEventStep.DisabledAt,
                DisabledBy = dtoContractEventStep.DisabledBy,
                EventStepStatusId = dtoContractEventStep.EventStepStatusId
            };
            // Without an old record oldParentId equals the new ParentId, so the gap-closing pass
            // below is skipped.
            var oldParentId = ContractEventStep.ParentId;
            if (oldContractEventStep != null) oldParentId = oldContractEventStep.ParentId;

            ChangeOrdersInParent(ContractEventStep, oldContractEventStep);


            _ContractEventStepRepository.Update(oldContractEventStep, ContractEventStep);

            Save();

            // A step that moved to another parent leaves a hole in its old sibling list; those
            // active siblings are renumbered from position 1, e.g. 10, 30, 40 left after the step
            // at 20 moved away become 10, 20, 30.
            if (oldParentId != ContractEventStep.ParentId)
            {
                ChangeOrdersDown(ContractEventStep, _ContractEventStepRepository.GetMany(x => x.ContractEventId == ContractEventStep.ContractEventId && x.ParentId == oldParentId && x.DisabledAt == null).OrderBy(o => o.StepOrder), 1);
                Save();
            }

            return ContractEventStep.Id;
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Searches the event's tree view without regard to case: a null or empty term matches
        /// every row, any other term matches Name, Note or the text of Resource.
        /// </summary>
        public IEnumerable<DTOContractEventStepTreeView> GetTreeViewByTerm(string term, int EventId)
        {
            term = (term ?? string.Empty).ToLower();
            var query = (string.IsNullOrEmpty(term) ? _ContractEventStepRepository.GetEventStepTreeView(EventId) : _ContractEventStepRepository.GetEventStepTreeView(EventId).Where(x => x.Name.ToLower().Contains(term) ||
                                                                x.Note.ToLower().Contains(term) ||x.Resource.ToString().ToLower().Contains(term)));

            return query.Select(x => new DTOContractEventStepTreeView{HierachizedName = x.HierachizedName, CreatedAt =x.CreatedAt, CreatedBy=x.CreatedBy, DisabledAt=x.DisabledAt, DisabledBy=x.DisabledBy, Id=x.Id,IsGroupHeader=x.IsGroupHeader,Level=x.Level,Note=x.Note,ParentId=x.ParentId,EventStepStatusId=x.EventStepStatusId,Name=x.Name,Resource=x.Resource,ContractEventId=x.ContractEventId,EventStepStatusBgColor=x.EventStepStatusBgColor,EventStepStatusTitle=x.EventStepStatusTitle,StepOrder=x.StepOrder,StepType=x.StepType,Target=x.Target});

        }

        public IEnumerable<DTOContractEventStepNode> GetStepNodeByEventId(int EventId)
        {
            return _ContractEventStepRepository.GetEventStepTreeView(EventId).Select(x => new DTOContractEventStepNode { StepNodeName = x.Name, Id = x.Id });
        }

        /// <summary>
        /// Returns the event's tree view minus one step's own subtree. A step that exists and has
        /// no parent gets an empty list; an id with no stored step is filtered as usual.
        /// </summary>
        public IEnumerable<DTOContractEventStepTreeView> GetTreeViewExceptBy(int id, int EventId)
        {
            var ContractEventStep = _ContractEventStepRepository.GetById(id);
            if (ContractEventStep != null && !ContractEventStep.ParentId.HasValue)
            {
                return new List<DTOContractEventStepTreeView>();
            }
            // Leaves out the step itself and all its descendants.
            List<int> descendantIds = DataExtensions.GetDescendantIds(id, parentId => _ContractEventStepRepository.GetMany(p => p.ParentId == parentId).Select(p => p.Id));
            // ParentId != id also drops direct children without relying on the descendant list.
            var query = _ContractEventStepRepository.GetEventStepTreeView(EventId).Where(x => x.Id != id
                        && x.ParentId != id && !descendantIds.Contains((int)x.Id));

            return query.Select(x => new DTOContractEventStepTreeView{HierachizedName = x.HierachizedName, CreatedAt =x.CreatedAt, CreatedBy=x.CreatedBy, DisabledAt=x.DisabledAt, DisabledBy=x.DisabledBy, Id=x.Id,IsGroupHeader=x.IsGroupHeader,Level=x.Level,Note=x.Note,ParentId=x.ParentId,EventStepStatusId=x.EventStepStatusId,Name=x.Name,Resource=x.Resource,ContractEventId=x.ContractEventId,EventStepStatusBgColor=x.EventStepStatusBgColor,EventStepStatusTitle=x.EventStepStatusTitle,StepOrder=x.StepOrder,StepType=x.StepType,Target=x.Target});

        }




        /// <summary>
        /// Lists the active siblings under parentId in an event by ascending StepOrder, each named
        /// "order - name", e.g. "20 - Step". For id 0 a placeholder "New Item" entry is appended at
        /// the next free slot.
        /// </summary>
        public IEnumerable<DTOContractEventStepOrder> GetWithOrdersByParent(int id, int EventId, int parentId)
        {
            var collection = _ContractEventStepRepository.GetMany(x => x.ContractEventId == EventId && x.ParentId == parentId && x.DisabledAt == null).OrderBy(o => o.StepOrder)
                    .Select(x => new DTOContractEventStepOrder()
                    {
                        Id = x.Id,
                        Name = string.Format("{0} - {1}", x.StepOrder, x.Name),
                        StepOrder = x.StepOrder,
                        ParentId = x.ParentId,
                        EventId = x.ContractEventId
                    }).ToList(); ;

            if (id == 0)
            {
                var maxOrder = collection.Any() ? collection.Max(m => m.StepOrder) : 0;
                // Next slot is ten past the highest order, or 10 when there are no siblings or the
                // highest is not positive: orders 10, 20, 30 give "40 - New Item", an empty parent
                // gives "10 - New Item".
                var newStepOrder = (maxOrder > 0) ? maxOrder + ContractEventStepOrder : ContractEventStepOrder;
                collection.Add(new DTOContractEventStepOrder()
                    {
                        Name = string.Format("{0} - {1}", newStepOrder, "New Item"),
                        StepOrder = newStepOrder,
                        ParentId = parentId,
                        EventId = EventId,
                        Id = 0
                    });
            }
            return collection;

        }




        /// <summary>
        /// Places a step at its StepOrder among the active siblings of its target parent by
        /// rewriting their orders; the step's own order changes only when nothing sits above it.
        /// Example with A=10, B=20, C=30, D=40 and D moved to 20: increase holds, the lower set is
        /// B, C, D, positions start at 20/10+1 = 3, so B becomes 30 and C 40, D is skipped, and A
        /// stays 10 on top, giving A, D, B, C.
        /// </summary>
        private void ChangeOrdersInParent(ContractEventStep ContractEventStep, ContractEventStep oldContractEventStep)
        {
            var collectionTreeView = _ContractEventStepRepository.GetMany(x => x.ContractEventId == ContractEventStep.ContractEventId
                && x.ParentId == ContractEventStep.ParentId
                && x.DisabledAt == null).OrderBy(o => o.StepOrder);
            // A move to another parent counts as an insertion there, since the old order belongs
            // to a different sibling list.
            if ((oldContractEventStep != null) && (oldContractEventStep.ParentId != ContractEventStep.ParentId)) oldContractEventStep = null;


            // decrease means the step moves later in the list (old order below new), increase
            // means it moves earlier or is new; together they decide whether a sibling holding
            // exactly the new order goes below or above the step.
            var decrease = (oldContractEventStep != null && oldContractEventStep.StepOrder < ContractEventStep.StepOrder);
            var increase = (oldContractEventStep == null || oldContractEventStep.StepOrder > ContractEventStep.StepOrder);

            // Same parent and same order: nothing moves, and existing gaps are left as they are.
            if ((oldContractEventStep != null && oldContractEventStep.StepOrder == ContractEventStep.StepOrder))
            {
                return;
            }

            // Both Where filters are deferred and read ContractEventStep.StepOrder when
            // enumerated, so the reset to 10 below also changes which siblings they pick.
            var ContractEventStepsDown = increase ? collectionTreeView.Where(x => x.StepOrder >= ContractEventStep.StepOrder) : collectionTreeView.Where(x => x.StepOrder > ContractEventStep.StepOrder);
            var ContractEventStepsTop = decrease ? collectionTreeView.Where(x => x.StepOrder <= ContractEventStep.StepOrder) : collectionTreeView.Where(x => x.StepOrder < ContractEventStep.StepOrder);

            // With nobody above it the step takes the first slot, e.g. a new step at 5 among 10
            // and 20 becomes 10, and the others move to 20 and 30.
            if (ContractEventStepsTop.Count() == 0)
            {
                ContractEventStep.StepOrder = ContractEventStepOrder;
            }


            // Siblings below start one slot after the step's own slot, by integer division: order
            // 25 gives position 3, so the first sibling below gets 30.
            var stepPositionDown = (ContractEventStep.StepOrder / ContractEventStepOrder) + 1;
            ChangeOrdersDown(ContractEventStep, ContractEventStepsDown, stepPositionDown);
            ChangeOrdersTop(ContractEventStep, ContractEventStepsTop);


        }

        /// <summary>
        /// Gives the siblings below consecutive orders from stepPositionDown × 10 upward, in the
        /// order supplied, and marks each one updated; the step itself is skipped and takes no
        /// slot.
        /// </summary>
        private void ChangeOrdersDown(ContractEventStep ContractEventStep, IEnumerable<ContractEventStep> ContractEventStepsDown, int stepPositionDown)
        {
            foreach (var ContractEventStepDown in ContractEventStepsDown)
            {
                if (ContractEventStepDown.Id != ContractEventStep.Id)
                {
                    ContractEventStepDown.StepOrder = CalculateOrder(stepPositionDown, ContractEventStepOrder);
                    _ContractEventStepRepository.Update(ContractEventStepDown);
                    stepPositionDown++;
                }
            }
        }
        /// <summary>
        /// Numbers the siblings above the step 10, 20, 30 and so on from the top, again skipping
        /// the step itself.
        /// </summary>
        private void ChangeOrdersTop(ContractEventStep ContractEventStep, IEnumerable<ContractEventStep> ContractEventStepsTop)
        {
            if (ContractEventStepsTop.Count() > 0)
            {
                var stepPositionTop = 1;
                foreach (var ContractEventStepTop in ContractEventStepsTop)
                {
                    if (ContractEventStepTop.Id != ContractEventStep.Id)
                    {
                        ContractEventStepTop.StepOrder = CalculateOrder(stepPositionTop, ContractEventStepOrder);
                        _ContractEventStepRepository.Update(ContractEventStepTop);
                        stepPositionTop++;
                    }
                }
            }
        }

        /// <summary>
        /// Slot position times spacing, e.g. position 3 with spacing 10 gives 30; the parameter
        /// hides the class constant of the same name.
        /// </summary>
        private int CalculateOrder(int stepPosition, int ContractEventStepOrder)
        {
            return (stepPosition * ContractEventStepOrder);
        }

        /// <summary>
        /// Inverse of CalculateOrder by integer division, e.g. 25 and 10 give 2.
        /// </summary>
        private int CalculateStepPosition(int ContractEventStepOrderInitial, int ContractEventStepOrder)
        {
            return (ContractEventStepOrderInitial / ContractEventStepOrder);
        }

        /// <summary>
        /// Walks the subtree depth-first by ParentId alone, copying the parent's DisabledBy and
        /// status to each child, stamping it with a fresh DateTime.Now, and marking every visited
        /// entity updated. Children that were already disabled are stamped again.
        /// </summary>
        private void InactiveAllChildrens(ContractEventStep ContractEventStep)
        {
            _ContractEventStepRepository.Update(ContractEventStep);
            foreach (var schedule in _ContractEventStepRepository.GetMany(p => p.ParentId == ContractEventStep.Id))
            {
                schedule.DisabledAt = DateTime.Now;
                schedule.DisabledBy = ContractEventStep.DisabledBy;
                schedule.EventStepStatusId = ContractEventStep.EventStepStatusId;
                InactiveAllChildrens(schedule);
            }
        }

        /// <summary>
        /// Renumbers the active siblings of the step from 10 upward, skipping the step itself, then
        /// does the same for each direct child, which renumbers the step's active children, and so
        /// on down the subtree.
        /// </summary>
        private void ChangeOrdersForAllChildrens(ContractEventStep ContractEventStep)
        {
            var collectionTreeView = _ContractEventStepRepository.GetMany(x => x.ParentId == ContractEventStep.ParentId
                && x.ContractEventId == ContractEventStep.ContractEventId
                && x.DisabledAt == null).OrderBy(o => o.StepOrder);

            ChangeOrdersDown(ContractEventStep, collectionTreeView, 1);
            foreach (var ContractEventStepChild in _ContractEventStepRepository.GetMany(p => p.ParentId == ContractEventStep.Id))
            {
                ChangeOrdersForAllChildrens(ContractEventStepChild);
            }


        }

    }
}
