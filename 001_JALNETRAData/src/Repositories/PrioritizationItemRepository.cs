/*
 * Reads and converts prioritization items through the Entity Framework context inherited from
 * RepositoryBase. The typed and dynamic readers return the latest and moved item views whole, and
 * a stored procedure turns an item into a project. The draft readers build a filtered IQueryable
 * with GetItemsByInstanceAndStatus, optionally narrow it by a search term, and pass it to
 * GetDraftItems. That method runs one SQL query and assembles PrioritizationItemDraft objects in
 * memory. Nothing is cached, so every call goes to the database.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace JALNETRA.Data.Repositories
{

    /// <summary>
    /// Repository for prioritization items, adding the latest and moved item views, the draft
    /// lists of an instance and the conversion of an item into a project.
    /// </summary>
    public class PrioritizationItemRepository : RepositoryBase<PrioritizationItem>, IPrioritizationItemRepository
    {
        /// <summary>
        /// The factory goes to the base class, which exposes the DataContext used below.
        /// </summary>
        public PrioritizationItemRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

        public IEnumerable<VwLastPrioritizationItemView> GetLastPrioritizationItem()
        {
            // ToList runs the query at once and returns every view row, with no filtering or
            // paging.
            return DataContext.VwLastPrioritizationItemView.ToList();
        }

        /// <summary>
        /// The dynamic views return columns known only at runtime, hence untyped rows.
        /// </summary>
        public IEnumerable<dynamic> GetDynamicLastPrioritizationItem()
        {
            // The schema-qualified view name is passed as it stands to GetDynamicViewResult from
            // the base class.
            return GetDynamicViewResult("demand.vwLastPrioritizationItemView");
        }
        /// <summary>
        /// Works like the method above, reading the drill-down view instead.
        /// </summary>
        public IEnumerable<dynamic> GetDynamicLastPrioritizationItemDrillDown()
        {
            return GetDynamicViewResult("demand.vwLastPrioritizationItemViewDrillDown");
        }
        /// <summary>
        /// The moved views follow the same pattern, each under its own name.
        /// </summary>
        public IEnumerable<dynamic> GetDynamicMovedPrioritizationItem()
        {
            return GetDynamicViewResult("demand.vwMovedPrioritizationItemView");
        }
        public IEnumerable<dynamic> GetDynamicMovedPrioritizationItemDrillDown()
        {
            return GetDynamicViewResult("demand.vwMovedPrioritizationItemViewDrillDown");
        }

        /// <summary>
        /// The procedure creates the project from the template and returns its id as the first
        /// column; First throws if it returns no rows.
        /// </summary>
        public int ChangePrioritizationItemToProject(int prioritizationItemId, int projectTemplateId, string createdBy)
        {
            // These names must match the placeholders in the exec text below. SqlParameter accepts
            // them with or without the leading @.
            var param1 = new SqlParameter("prioritizationItemId", prioritizationItemId);
            var param2 = new SqlParameter("projectTemplateId", projectTemplateId);
            var param3 = new SqlParameter("createdBy", createdBy);

            // SqlQuery<int> maps the first column of each returned row to int. The query runs at
            // ToList, before First picks the row.
            return DataContext.Database.SqlQuery<int>(
                 "exec demand.prChangePrioritizationItemToProject @prioritizationItemId, @projectTemplateId, @createdBy",
                 param1, param2, param3
                ).ToList().First();
        }

        /// <summary>
        /// Items of the draft meetings of the instance or of its direct child instances.
        /// </summary>
        public IEnumerable<PrioritizationItemDraft> GetDraftItemsByInstance(int instanceId)
        {
            // Only meetings in Draft status count here.
            return GetDraftItems(GetItemsByInstanceAndStatus(instanceId, (int)Domain.Enums.MeetingStatus.Draft));
        }

        /// <summary>
        /// As above, keeping the items where any listed field contains the term.
        /// </summary>
        public IEnumerable<PrioritizationItemDraft> GetDraftItemsByInstance(int instanceId, string term)
        {
            // The term is applied in SQL before the draft objects are built, so only matching
            // items are loaded. A null Title or Description simply fails to match on that field.
            return GetDraftItems(GetItemsByInstanceAndStatus(instanceId, (int)Domain.Enums.MeetingStatus.Draft)
                .Where(x => x.Title.Contains(term)
                    || x.Description.Contains(term)
                    || x.ProjectCriticity.Title.Contains(term)
                    || x.AreaPriority.ToString().Contains(term)
                    || x.ProjectDifficulty.Title.Contains(term)
                    || x.ProjectType.Title.Contains(term)
                    || x.ProjectStatus.Title.Contains(term)
                    || x.Perpetual.Contains(term)
                    || x.Prioritization_PrioritizationId.Area.Name.Contains(term)
                    || x.Prioritization_PrioritizationId.Scope.Contains(term)));
        }

        /// <summary>
        /// The committee also sees the items of meetings already waiting for approval.
        /// </summary>
        public IEnumerable<PrioritizationItemDraft> GetDraftItemsCommiteeByInstance(int instanceId)
        {
            // Passing a second status widens the IN list that GetItemsByInstanceAndStatus builds.
            return GetDraftItems(GetItemsByInstanceAndStatus(instanceId, (int)Domain.Enums.MeetingStatus.Draft, (int)Domain.Enums.MeetingStatus.Pending));
        }

        /// <summary>
        /// Keeps items whose meeting status is in the list and whose meeting belongs to the
        /// instance or to a direct child of it, leaving out deeper descendants. For example, with
        /// instance 5, a child 7 whose ParentId is 5 is included, but a grandchild 9 whose ParentId
        /// is 7 is not. Returning IQueryable lets callers add conditions that still run in SQL.
        /// </summary>
        private IQueryable<PrioritizationItem> GetItemsByInstanceAndStatus(int instanceId, params int[] meetingStatusIds)
        {
            // The params array becomes a SQL IN list over the meeting's status id.
            return DataContext.PrioritizationItem.Where(x => meetingStatusIds.Contains(x.Prioritization_PrioritizationId.MeetingStatusId)
                && (x.Prioritization_PrioritizationId.InstanceId == instanceId
                    || x.Prioritization_PrioritizationId.Instance.ParentId == instanceId));
        }

        /// <summary>
        /// Lists cannot be built inside a LINQ to Entities projection, so the rows are read as
        /// sequences first and the lists are made in memory. Resources and scores are tracked
        /// entities, so their navigations still load.
        /// </summary>
        private IEnumerable<PrioritizationItemDraft> GetDraftItems(IQueryable<PrioritizationItem> items)
        {
            // The anonymous projection is translated into one SQL query, which the first ToList
            // executes; the second Select then runs in memory. Criticity and difficulty names take
            // the lookup's Acronym, while status and type names take its Title. Projects feed two
            // lists: project 12 titled Pump gives "12" in itemsProject and "12 - Pump" in
            // ProjectsName. The final ToList returns a complete list rather than a deferred
            // sequence.
            return items.Select(x => new
            {
                Item = x,
                PrioritizationScope = x.Prioritization_PrioritizationId.Scope,
                ProjectCriticityName = x.ProjectCriticity.Acronym,
                ProjectCriticityColor = x.ProjectCriticity.BgColor,
                ProjectDifficultyName = x.ProjectDifficulty.Acronym,
                ProjectStatusName = x.ProjectStatus.Title,
                ProjectStatusColor = x.ProjectStatus.BgColor,
                ProjectTypeName = x.ProjectType.Title,
                ProjectTypeColor = x.ProjectType.BgColor,
                InstanceNames = x.PrioritizationItemCrossInstance.Select(c => c.Instance.Name),
                Resources = x.PrioritizationItemResource,
                AreaDemandName = x.Prioritization_PrioritizationId.Area.Name,
                Projects = x.PrioritizationItemProject.Select(c => new { c.Project.Id, c.Project.Title }),
                ProjectCriticityDisplayOrder = x.ProjectCriticity.DisplayOrder,
                ProjectDifficultyDisplayOrder = x.ProjectDifficulty.DisplayOrder,
                ProjectTypeDisplayOrder = x.ProjectType.DisplayOrder,
                ProjectStatusDisplayOrder = x.ProjectStatus.DisplayOrder,
                Scores = x.PrioritizationItemScore
            }).ToList().Select(x => new PrioritizationItemDraft
            {
                Id = x.Item.Id,
                PrioritizationId = x.Item.PrioritizationId,
                ProjectCriticityId = x.Item.ProjectCriticityId,
                ProjectDifficultyId = x.Item.ProjectDifficultyId,
                ProjectStatusId = x.Item.ProjectStatusId,
                ProjectTypeId = x.Item.ProjectTypeId,
                Title = x.Item.Title,
                Description = x.Item.Description,
                Perpetual = x.Item.Perpetual,
                AreaPriority = x.Item.AreaPriority,
                Target = x.Item.Target,
                ClosedBy = x.Item.ClosedBy,
                ClosedDate = x.Item.ClosedDate,
                EstimatedLossAmount = x.Item.EstimatedLossAmount,
                NotifyRiskControl = x.Item.NotifyRiskControl,
                RiskControlAcknowledge = x.Item.RiskControlAcknowledge,
                CreatedBy = x.Item.CreatedBy,
                CreatedAt = x.Item.CreatedAt,
                DisabledBy = x.Item.DisabledBy,
                DisabledAt = x.Item.DisabledAt,
                OriginalPItemId = x.Item.OriginalPItemId,
                LastPItemId = x.Item.LastPItemId,
                itemsProject = x.Projects.Select(c => c.Id.ToString()).ToList(),
                PrioritizationScope = x.PrioritizationScope,
                ProjectCriticityName = x.ProjectCriticityName,
                ProjectCriticityColor = x.ProjectCriticityColor,
                ProjectDifficultyName = x.ProjectDifficultyName,
                ProjectStatusName = x.ProjectStatusName,
                ProjectStatusColor = x.ProjectStatusColor,
                ProjectTypeName = x.ProjectTypeName,
                ProjectTypeColor = x.ProjectTypeColor,
                InstanceNames = x.InstanceNames.ToList(),
                Resources = x.Resources.ToList(),
                AreaDemandName = x.AreaDemandName,
                ProjectsName = x.Projects.Select(c => c.Id.ToString() + " - " + c.Title).ToList(),
                ProjectCriticityDisplayOrder = x.ProjectCriticityDisplayOrder,
                ProjectDifficultyDisplayOrder = x.ProjectDifficultyDisplayOrder,
                ProjectTypeDisplayOrder = x.ProjectTypeDisplayOrder,
                ProjectStatusDisplayOrder = x.ProjectStatusDisplayOrder,
                PrioritizationItemScore = x.Scores.ToList()
            }).ToList();
        }
    }
}
