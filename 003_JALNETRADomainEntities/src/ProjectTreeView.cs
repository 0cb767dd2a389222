/*
 * Carries one flattened row for a project tree listing. It holds the hierarchy fields
 * HierachizedName, Id, ParentId, Level, Thread and IsGroupHeader. Next to each lookup id it keeps
 * the matching name, title, acronym or colour for area, instance, system, criticity, difficulty,
 * status, type, cost centre, manager and closer. It also holds estimated and realized start dates
 * for Dev, Uat and Prd, demand-item text and a completion percentage. There is no logic and no
 * default.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class ProjectTreeView
    {
        public string HierachizedName { get; set; }
        /// <summary>
        /// Id, ParentId, Level and Thread are nullable, so a row can leave them null, unlike
        /// AreaId, InstanceId and the other int ids, which read 0 when unset.
        /// </summary>
        public Nullable<int> Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string Title { get; set; }
        public Nullable<int> Level { get; set; }
        public Nullable<long> Thread { get; set; }
        public string Description { get; set; }
        public string Active { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string DisabledBy { get; set; }
        public bool IsGroupHeader { get; set; }
        public string ProjectManagerId { get; set; }
        public string OutStanding { get; set; }
        public int AreaId { get; set; }
        public string AreaName { get; set; }
        public string InstanceName { get; set; }
        /// <summary>
        /// SystemId is the only nullable lookup id, so a row can have no system while SystemName is
        /// still present as a string.
        /// </summary>
        public Nullable<int> SystemId { get; set; }
        public string SystemName { get; set; }
        public int ProjectCriticityId { get; set; }
        public string ProjectCriticityTitle { get; set; }
        public int ProjectDifficultyId { get; set; }
        public string ProjectDifficultyTitle { get; set; }
        public int ProjectStatusId { get; set; }
        public string ProjectStatusTitle { get; set; }
        public int ProjectTypeId { get; set; }
        public string ProjectTypeTitle { get; set; }
        public string CreatedByName { get; set; }
        public string ProjectManagerName { get; set; }
        public int InstanceId { get; set; }
        public string ProjectCriticityBgcolor { get; set; }
        public string ProjectStatusBgcolor { get; set; }
        public string CostCenterId { get; set; }
        /// <summary>
        /// Target and each estimated or realized stage start are nullable, so a missing date is
        /// null rather than DateTime.MinValue.
        /// </summary>
        public Nullable<System.DateTime> Target { get; set; }
        public Nullable<System.DateTime> EstimatedDevStart { get; set; }
        public Nullable<System.DateTime> RealizedDevStart { get; set; }
        public Nullable<System.DateTime> EstimatedUatStart { get; set; }
        public Nullable<System.DateTime> RealizedUatStart { get; set; }
        public Nullable<System.DateTime> EstimatedPrdStart { get; set; }
        public Nullable<System.DateTime> RealizedPrdStart { get; set; }
        public string CostCenterName { get; set; }
        public string ProjectCriticityAcronym { get; set; }
        public string ProjectDifficultyAcronym { get; set; }
        public string VisibleToInstance { get; set; }
        public string ClosedBy { get; set; }
        /// <summary>
        /// ClosedDate is nullable; ClosedBy and ClosedByName are plain strings beside it.
        /// </summary>
        public Nullable<System.DateTime> ClosedDate { get; set; }
        public string ClosedByName { get; set; }
        public string DemandItemByProject { get; set; }
        public string DemandItemIdByProject { get; set; }
        /// <summary>
        /// CalculatedPctCompleted is only a stored decimal; nothing in this class computes it.
        /// </summary>
        public decimal CalculatedPctCompleted { get; set; }
    }

}
