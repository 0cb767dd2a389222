/*
 * Exposes create, read, update and delete operations and tree queries for event step templates as
 * a WCF service, keeping sibling steps under each parent numbered in steps of 10. Reads map
 * repository entities to DTOs, either with AutoMapper or with hand-written projections. Writes go
 * through the repositories and are committed by Save on the shared unit of work. Add and Edit
 * first call ChangeOrdersInParent, which renumbers the siblings around the requested StepOrder
 * before the step itself is stored. Delete disables the step and its whole subtree, commits, and
 * then renumbers the remaining siblings.
 */
using System.ServiceModel;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Activation;
using AutoMapper;
using JALNETRA.Common;
using JALNETRA.Services.Base;
using JALNETRA.Services.Mappings;

namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class EventStepTemplateService : ServiceBase, IEventStepTemplateService
    {
        private readonly IEventStepTemplateRepository _EventStepTemplateRepository;
        private readonly ITimeUnitRepository _TimeUnitRepository;
        private readonly IContractEventStepStatusRepository _ContractEventStepStatusRepository;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Spacing between neighbouring StepOrder values: position n is stored as n * 10, so the
        /// first sibling is 10 and the third is 30. The gaps leave room for a step such as 25
        /// between 20 and 30.
        /// </summary>
        private const int EventStepTemplateOrder = 10;

        public EventStepTemplateService(IUnitOfWork unitOfWork, IEventStepTemplateRepository EventStepTemplateRepository)
        {
            _unitOfWork = unitOfWork;
            _EventStepTemplateRepository = EventStepTemplateRepository;
            // The status repository is built on the factory returned for the given unit of work
            // rather than on a new one.
            IDatabaseFactory factory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _ContractEventStepStatusRepository = new ContractEventStepStatusRepository(factory);
        }

        public EventStepTemplateService()
        {
            // One factory is shared by the unit of work and every repository created here.
            IDatabaseFactory factory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(factory);
            _EventStepTemplateRepository = new EventStepTemplateRepository(factory);
            _TimeUnitRepository = new TimeUnitRepository(factory);
            _ContractEventStepStatusRepository = new ContractEventStepStatusRepository(factory);
        }

        public IEnumerable<DTOEventStepTemplate> GetAll()
        {
            // Sorted by StepOrder descending before mapping, so the highest order comes first.
            return Mapper.Map<IEnumerable<DTOEventStepTemplate>>(_EventStepTemplateRepository.GetAll().OrderByDescending(a => a.StepOrder));
        }

        public IEnumerable<DTOEventStepTemplate> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns every template; otherwise a template matches when its
            // Name or Note contains the term.
            IEnumerable<DTOEventStepTemplate> list = Mapper.Map<IEnumerable<DTOEventStepTemplate>>(string.IsNullOrEmpty(term)
                ? _EventStepTemplateRepository.GetAll()
                : _EventStepTemplateRepository.GetMany(x => x.Name.Contains(term) || x.Note.Contains(term)));
            // Only an exactly empty sortBy falls back to the descending StepOrder sort. Any other
            // value, null included, goes to the OrderBy extension together with sortDirection.
            if (sortBy != "")
                return list.OrderBy(sortBy, sortDirection);
            return list.OrderByDescending(a => a.StepOrder);
        }

        public DTOEventStepTemplate Get(int id)
        {
            return Mapper.Map<DTOEventStepTemplate>(_EventStepTemplateRepository.GetById(id));
        }

        public int Add(DTOEventStepTemplate dtoEventStepTemplate)
        {
            // When the DTO Id matches no stored row, old is null and ChangeOrdersInParent treats
            // the step as an insertion that pushes later siblings down.
            var old = _EventStepTemplateRepository.GetById(dtoEventStepTemplate.Id);
            var newEntity = new EventStepTemplate();
            newEntity = Mapper.Map<EventStepTemplate>(dtoEventStepTemplate);
            newEntity.StepType = "R";

            // Runs before Add so the siblings are renumbered around the requested StepOrder. It
            // may also reset the new step's StepOrder to 10 when the step would come first.
            ChangeOrdersInParent(newEntity, old);

            _EventStepTemplateRepository.Add(newEntity);
            Save();


            // Read after Save, once the commit for the added entity has run.
            return newEntity.Id;
        }

        public void Delete(int id, string user)
        {
            // First throws when no status title contains "Deleted". The first match is the status
            // given to the step and to all its descendants.
            var InactiveEventStepStatus = _ContractEventStepStatusRepository.GetMany(x => x.Title.Contains("Deleted")).First();

            var EventStepTemplate = _EventStepTemplateRepository.GetById(id);
            EventStepTemplate.DisabledBy = user;
            EventStepTemplate.DisabledAt = DateTime.Now;
            EventStepTemplate.EventStepStatusId = InactiveEventStepStatus.Id;
            _EventStepTemplateRepository.Update(EventStepTemplate);
            // InactiveAllChildrens also stages the Update of this step, then disables each
            // descendant with the same user and status.
            InactiveAllChildrens(EventStepTemplate);
            // The disabled flags are committed before renumbering because the renumbering queries
            // keep only rows with DisabledAt == null. The remaining siblings then close the gap as
            // 10, 20, 30 and so on.
            Save();

            ChangeOrdersForAllChildrens(EventStepTemplate);
            Save();
        }



        public int Edit(DTOEventStepTemplate dtoEventStepTemplate)
        {
            // old is the stored state before the edit; its ParentId and StepOrder decide how
            // ChangeOrdersInParent shifts the siblings.
            var old = _EventStepTemplateRepository.GetById(dtoEventStepTemplate.Id);
            var EventStepTemplate = new EventStepTemplate();
            EventStepTemplate = Mapper.Map<EventStepTemplate>(dtoEventStepTemplate);
            EventStepTemplate.StepType = "R";
            // When no stored row exists, oldParentId equals the new ParentId, so the old-parent
            // renumbering below is skipped.
            var oldParentId = EventStepTemplate.ParentId;
            if (old != null) oldParentId = old.ParentId;

            // Renumbers siblings under the new parent; a change of parent is handled there as a
            // fresh insertion.
            ChangeOrdersInParent(EventStepTemplate, old);

            _EventStepTemplateRepository.Update(old,EventStepTemplate);
            Save();

            // After a move to another parent, the active steps left under the old parent are
            // renumbered from 10 to close the gap. For example, 10, 30 becomes 10, 20 when the
            // step at 20 has moved away.
            if (oldParentId != EventStepTemplate.ParentId)
            {
                ChangeOrdersDown(EventStepTemplate, _EventStepTemplateRepository.GetMany(x => x.EventTemplateId == EventStepTemplate.EventTemplateId && x.ParentId == oldParentId && x.DisabledAt == null).OrderBy(o => o.StepOrder), 1);
                Save();
            }

            return EventStepTemplate.Id;
        }


        /// <summary>
        /// Commits the unit of work. Delete calls it twice, and Edit calls it twice when the parent
        /// changed, so the later renumbering queries run after the first commit.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        public IEnumerable<DTOEventStepTemplateTreeView> GetTreeViewByTerm(string term, int EventTemplateId)
        {
            // A null term becomes empty. Matching is case-insensitive because both the term and
            // each field are lowercased, and Resource is matched through its string form.
            term = (term ?? string.Empty).ToLower();
            var query = string.IsNullOrEmpty(term)
                ? _EventStepTemplateRepository.GetEventStepTemplateTreeView(EventTemplateId)
                : _EventStepTemplateRepository.GetEventStepTemplateTreeView(EventTemplateId).Where(
                    x => x.Name.ToLower().Contains(term) || x.Note.ToLower().Contains(term) || x.Resource.ToString().ToLower().Contains(term));

            // The projection is deferred, so the tree-view query runs only when the caller
            // enumerates the result.
            var TreeView = query.Select(x => new DTOEventStepTemplateTreeView()
            {
                HierachizedName = x.HierachizedName,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                IsGroupHeader = x.IsGroupHeader,
                Level = x.Level,
                Note = x.Note,
                ParentId = x.ParentId,
                EventStepStatusId = x.EventStepStatusId,
                Name = x.Name,
                Resource = x.Resource,
                DaysToFinish = x.DaysToFinish,
                EventTemplateId = x.EventTemplateId,
                EventStepStatusBgColor = x.EventStepStatusBgColor,
                EventStepStatusTitle = x.EventStepStatusTitle,
                StepOrder = x.StepOrder,
                StepType = x.StepType,
                Target = x.Target,
                PredecessorStepId = x.PredecessorStepId
            });
            return TreeView;
        }

        public IEnumerable<DTOEventStepTemplateNode> GetStepNodeByEventTemplateId(int EventTemplateId)
        {
            // Every tree-view row of the template is returned as a name and Id pair, with no
            // filtering.
            var TreeView = _EventStepTemplateRepository.GetEventStepTemplateTreeView(EventTemplateId).Select(x => new DTOEventStepTemplateNode()
            {
                StepNodeName = x.Name,
                Id = x.Id
            });

            return TreeView;
        }

        /// <summary>
        /// Candidate tree for choosing a parent. A step that has no parent gets an empty list.
        /// Otherwise the step itself and all its descendants are left out.
        /// </summary>
        public IEnumerable<DTOEventStepTemplateTreeView> GetTreeViewExceptBy(int id, int EventTemplateId)
        {
            // A missing step is not treated as a root, so an unknown id still gets the filtered
            // tree below.
            var EventStepTemplate = _EventStepTemplateRepository.GetById(id);

            if ((EventStepTemplate != null) && (EventStepTemplate.ParentId == null))
                return new List<DTOEventStepTemplateTreeView>();

            // Descendants are collected by asking the repository for the children of each id,
            // starting from the given step.
            List<int> descendantIds = DataExtensions.GetDescendantIds(id, parentId => _EventStepTemplateRepository.GetMany(p => p.ParentId == parentId).Select(p => p.Id));
            // Direct children are excluded both by ParentId != id and by descendantIds, so neither
            // the step nor any node below it is offered as a parent.
            var TreeView = _EventStepTemplateRepository.GetEventStepTemplateTreeView(EventTemplateId).Where(x => (x.Id != id) && (x.ParentId != id) && !descendantIds.Contains((int)x.Id)).
                Select(x => new DTOEventStepTemplateTreeView()
                {
                    HierachizedName = x.HierachizedName,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    Id = x.Id,
                    IsGroupHeader = x.IsGroupHeader,
                    Level = x.Level,
                    Note = x.Note,
                    ParentId = x.ParentId,
                    EventStepStatusId = x.EventStepStatusId,
                    Name = x.Name,
                    Resource = x.Resource,
                    DaysToFinish = x.DaysToFinish,
                    EventTemplateId = x.EventTemplateId,
                    EventStepStatusBgColor = x.EventStepStatusBgColor,
                    EventStepStatusTitle = x.EventStepStatusTitle,
                    StepOrder = x.StepOrder,
                    StepType = x.StepType,
                    Target = x.Target,                                 
                    PredecessorStepId = x.PredecessorStepId
                });

            return TreeView;
        }

        public IEnumerable<DTOEventStepTemplateOrder> GetWithOrdersByParent(int id, int EventTemplateId, int parentId)
        {
            // Lists only active siblings under parentId in the given template, in StepOrder order,
            // each named "order - name", for example "20 - Review".
            var listDtoEventStepTemplates = _EventStepTemplateRepository.GetMany(x => x.EventTemplateId == EventTemplateId && x.ParentId == parentId && x.DisabledAt == null).OrderBy(o => o.StepOrder).Select(x => new DTOEventStepTemplateOrder
            {
                Id = x.Id,
                Name = string.Format("{0} - {1}", x.StepOrder, x.Name),
                StepOrder = x.StepOrder,
                ParentId = x.ParentId,
                EventTemplateId = x.EventTemplateId
            }).ToList();

            // id 0 marks a step not yet stored, so a placeholder is appended after the last
            // sibling.
            if (id == 0)
            {
                int maxStepOrder = listDtoEventStepTemplates.Any() ? listDtoEventStepTemplates.Max(m => m.StepOrder) : 0;
                // For example, siblings at 10, 20 and 30 give 40, while no siblings, or a maximum
                // of 0 or below, give 10.
                int order = maxStepOrder > 0 ? (maxStepOrder + EventStepTemplateOrder) : EventStepTemplateOrder;

                listDtoEventStepTemplates.Add(new DTOEventStepTemplateOrder
                {
                    Name = string.Format("{0} - {1}", order, "New Item"),
                    StepOrder = order,
                    ParentId = parentId,
                    EventTemplateId = EventTemplateId,
                    Id = 0
                });
            }

            return listDtoEventStepTemplates;
        }

        /// <summary>
        /// Renumbers the active siblings in the target parent around the requested StepOrder,
        /// skipping the step itself. Siblings after the step get consecutive multiples of 10
        /// starting one position past StepOrder / 10, and siblings before it get 10, 20 and so on.
        /// Example: with A10, B20, C30, D40 and D moved to 20, Down is B, C, D and Top is A. B
        /// becomes 30, C becomes 40, A stays 10, and D keeps 20.
        /// </summary>
        private void ChangeOrdersInParent(EventStepTemplate EventStepTemplate, EventStepTemplate oldEventStepTemplate)
        {
            var EventStepTemplates = _EventStepTemplateRepository.GetMany(x => x.EventTemplateId == EventStepTemplate.EventTemplateId && x.ParentId == EventStepTemplate.ParentId && x.DisabledAt == null).OrderBy(o => o.StepOrder);
            // A step moved from another parent is handled like a new insertion into this one.
            if ((oldEventStepTemplate != null) && (oldEventStepTemplate.ParentId != EventStepTemplate.ParentId)) oldEventStepTemplate = null;

            // increment means a move later within the same parent; derement covers a move earlier
            // or an insertion. Example: A moved from 10 to 30 among A, B20, C30, D40 makes Top A,
            // B, C. B becomes 10, C becomes 20, D stays 40, and A keeps 30.
            var increment = (oldEventStepTemplate != null) && (oldEventStepTemplate.StepOrder < EventStepTemplate.StepOrder);
            var derement = (oldEventStepTemplate == null) || (oldEventStepTemplate.StepOrder > EventStepTemplate.StepOrder);

            // Same parent and same order leave nothing to shift, so StepOrder stays as given.
            if ((oldEventStepTemplate != null) && (oldEventStepTemplate.StepOrder == EventStepTemplate.StepOrder)) return;

            // When moving earlier or inserting, the sibling already at the target order is pushed
            // down; when moving later, it is pulled up into Top instead.
            var EventStepTemplatesDown = derement ? EventStepTemplates.Where(x => x.StepOrder >= EventStepTemplate.StepOrder) : EventStepTemplates.Where(x => x.StepOrder > EventStepTemplate.StepOrder);
            var EventStepTemplatesTop = increment ? EventStepTemplates.Where(x => x.StepOrder <= EventStepTemplate.StepOrder) : EventStepTemplates.Where(x => x.StepOrder < EventStepTemplate.StepOrder);
			
			// No sibling comes before the step, so the step takes the first slot, 10. Example:
			// inserting at 5 above A10 sets the step to 10, then Down starts at position 10/10 + 1
			// = 2 and A becomes 20.
			if (EventStepTemplatesTop.Count() == 0)
			{
				EventStepTemplate.StepOrder = EventStepTemplateOrder;
			}

            // This uses integer division: a requested order of 25 starts the following siblings at
            // position 3, which is 30.
            ChangeOrdersDown(EventStepTemplate, EventStepTemplatesDown, (EventStepTemplate.StepOrder/EventStepTemplateOrder)+1);
            ChangeOrdersTop(EventStepTemplate, EventStepTemplatesTop);
        }
        /// <summary>
        /// Gives each sibling, in the given order, stepPositionDown * 10 and then the next
        /// multiples. The step itself is skipped and does not use up a position.
        /// </summary>
        private void ChangeOrdersDown(EventStepTemplate EventStepTemplate, IEnumerable<EventStepTemplate> EventStepTemplatesDown, int stepPositionDown)
        {
            foreach (var fd in EventStepTemplatesDown)
            {
                if (fd.Id != EventStepTemplate.Id)
                {
                    fd.StepOrder = CalculateOrder(stepPositionDown, EventStepTemplateOrder);
                    _EventStepTemplateRepository.Update(fd);
                    stepPositionDown++;
                }
            }
        }

        private void ChangeOrdersTop(EventStepTemplate EventStepTemplate, IEnumerable<EventStepTemplate> EventStepTemplatesTop)
        {
            if (EventStepTemplatesTop.Count() > 0)
            {
                // Siblings before the step always restart at the first position, 10.
                int stepPositionTop = 1;

                foreach (var ft in EventStepTemplatesTop)
                {

                    if (ft.Id != EventStepTemplate.Id)
                    {
                        ft.StepOrder = CalculateOrder(stepPositionTop, EventStepTemplateOrder);
                        _EventStepTemplateRepository.Update(ft);
                        stepPositionTop++;
                    }
                }
            }
        }

        /// <summary>
        /// Converts a position to an order; for example, position 3 gives 30. The parameter hides
        /// the class constant of the same name.
        /// </summary>
        private int CalculateOrder(int stepPosition, int EventStepTemplateOrder)
        {
            return (stepPosition * EventStepTemplateOrder);
        }

        /// <summary>
        /// Converts an order back to a position by integer division; for example, 25 with spacing
        /// 10 gives 2.
        /// </summary>
        private int CalculateStepPosition(int EventStepTemplateOrderInitial, int EventStepTemplateOrder)
        {
            return EventStepTemplateOrderInitial / EventStepTemplateOrder;
        }

        /// <summary>
        /// Stages the Update of the given step, then disables every child with the same user and
        /// status and recurses, so each descendant is updated on its own call. Children are found
        /// by ParentId alone, already disabled ones included, and the recursion ends at steps with
        /// no children.
        /// </summary>
        private void InactiveAllChildrens(EventStepTemplate EventStepTemplate)
        {
            _EventStepTemplateRepository.Update(EventStepTemplate);
            var childrens = _EventStepTemplateRepository.GetMany(p => p.ParentId == EventStepTemplate.Id);

            foreach (var item in childrens)
            {
                // Each child takes its own DateTime.Now, so timestamps within one subtree can
                // differ slightly.
                item.DisabledAt = DateTime.Now;
                item.DisabledBy = EventStepTemplate.DisabledBy;
                item.EventStepStatusId = EventStepTemplate.EventStepStatusId;

                InactiveAllChildrens(item);               
            }
        }
        /// <summary>
        /// Renumbers the active siblings of the given step as 10, 20, 30, skipping the step itself,
        /// then repeats this for the sibling groups of each child down the subtree.
        /// </summary>
        private void ChangeOrdersForAllChildrens(EventStepTemplate EventStepTemplate)
        {
            var EventStepTemplates = _EventStepTemplateRepository.GetMany(x => x.ParentId == EventStepTemplate.ParentId && x.EventTemplateId == EventStepTemplate.EventTemplateId && x.DisabledAt == null).OrderBy(o => o.StepOrder);
            ChangeOrdersDown(EventStepTemplate, EventStepTemplates, 1);

            var childrens = _EventStepTemplateRepository.GetMany(p => p.ParentId == EventStepTemplate.Id);

            foreach (var item in childrens)
            {
                ChangeOrdersForAllChildrens(item);
            }

        }
    }
}
