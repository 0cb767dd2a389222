/*
 * Defines the shapes used to move projects around: DTOProject mirrors one project's fields,
 * DTOProjectTreeView places names, titles, colors and acronyms beside the related keys, and
 * DTOPrioritizationItemInProject pairs a prioritization with one of its items so a tree row can
 * list them. Nothing here computes or validates values, so whoever fills these objects keeps the
 * keys and their display text in step.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.DataTransfer.Project
{
    /// <summary>
    /// Holds only two integer keys and no link back to a project; DTOProjectTreeView holds a list
    /// of these.
    /// </summary>
    public class DTOPrioritizationItemInProject
    {
        public int PrioritizationId { get; set; }
        public int PrioritizationItemId { get; set; }
    }

    public class DTOProject
    {
        public int Id { get; set; }
        /// <summary>
        /// Nullable, so a project can have no parent; the other integer keys, apart from SystemId,
        /// are non-nullable and read as 0 when unset.
        /// </summary>
        public int? ParentId { get; set; }
        public int InstanceId { get; set; }
        public int AreaId { get; set; }
        public int? SystemId { get; set; }
        public string CostCenterId { get; set; }
        public int ProjectCriticityId { get; set; }
        public int ProjectDifficultyId { get; set; }
        public int ProjectStatusId { get; set; }
        public int ProjectTypeId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string BenefitSaving { get; set; }
        public string Outstanding { get; set; }
        public DateTime? Target { get; set; }
        /// <summary>
        /// Both effort fields are whole integers, so fractional hours cannot be stored, and each
        /// defaults to 0.
        /// </summary>
        public int EstimatedEffortInHour { get; set; }
        public int RealizedEffortInHour { get; set; }
        /// <summary>
        /// Each estimated stage start has a realized counterpart, and all are nullable so either
        /// can be left empty; the realized ends come further down.
        /// </summary>
        public DateTime? EstimatedDevStart { get; set; }
        public DateTime? RealizedDevStart { get; set; }
        public DateTime? EstimatedUatStart { get; set; }
        public DateTime? RealizedUatStart { get; set; }
        public DateTime? EstimatedPrdStart { get; set; }
        public DateTime? RealizedPrdStart { get; set; }
        /// <summary>
        /// OrderBy and ThenBy are strings here, whereas DTOProjectStepContentTreeView declares
        /// fields of the same names as nullable integers.
        /// </summary>
        public string OrderBy { get; set; }
        public string ThenBy { get; set; }
        public string DerivationReason { get; set; }
        public string DerivationApprovalBy { get; set; }
        public DateTime? DerivationApprovalAt { get; set; }
        public string ProjectManagerId { get; set; }
        public string UatApprovalBy { get; set; }
        public DateTime? UatApprovalAt { get; set; }
        public string PrdApprovalBy { get; set; }
        public DateTime? PrdApprovalAt { get; set; }
        public string CrQaApprovalBy { get; set; }
        public DateTime? CrQaApprovalAt { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Named CreationAt, while DTOProjectTreeView uses CreatedAt, so copying between the two
        /// must map this field explicitly.
        /// </summary>
        public DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public string ClosedBy { get; set; }
        public DateTime? ClosedDate { get; set; }
        /// <summary>
        /// Non-nullable integer, so an unset value reads as 0.
        /// </summary>
        public int HoursByDay { get; set; }
        public DateTime? RealizedDevEnd { get; set; }
        public DateTime? RealizedUatEnd { get; set; }
        public DateTime? RealizedPrdEnd { get; set; }
        /// <summary>
        /// The stored completion value; the tree row carries CalculatedPctCompleted as a separate
        /// decimal instead.
        /// </summary>
        public decimal PctCompleted { get; set; }
        public int ProjectCostCalcMethodId { get; set; }
    }

    /// <summary>
    /// Row shape for a tree listing of projects: it repeats many DTOProject fields, makes Id,
    /// ParentId, Level and Thread nullable, and adds display text and colors next to each key.
    /// </summary>
    public class DTOProjectTreeView
    {
        public string HierachizedName { get; set; }
        public int? Id { get; set; }
        public int? ParentId { get; set; }
        public string Title { get; set; }
        public int? Level { get; set; }
        public long? Thread { get; set; }
        public string Description { get; set; }
        public string Active { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public string DisabledBy { get; set; }
        public bool IsGroupHeader { get; set; }
        public string ProjectManagerId { get; set; }
        /// <summary>
        /// Cased OutStanding, unlike DTOProject.Outstanding.
        /// </summary>
        public string OutStanding { get; set; }
        public int AreaId { get; set; }
        public string AreaName { get; set; }
        public string InstanceName { get; set; }
        public int? SystemId { get; set; }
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
        public DateTime? Target { get; set; }
        public DateTime? EstimatedDevStart { get; set; }
        public DateTime? RealizedDevStart { get; set; }
        public DateTime? EstimatedUatStart { get; set; }
        public DateTime? RealizedUatStart { get; set; }
        public DateTime? EstimatedPrdStart { get; set; }
        public DateTime? RealizedPrdStart { get; set; }
        public string CostCenterName { get; set; }
        public string ProjectCriticityAcronym { get; set; }
        public string ProjectDifficultyAcronym { get; set; }
        public DateTime? ClosedDate { get; set; }
        public string ClosedBy { get; set; }
        public string ClosedByName { get; set; }
        /// <summary>
        /// A string, distinct from the DemandItemIdByProject list just below.
        /// </summary>
        public string DemandItemByProject { get; set; }
        public decimal CalculatedPctCompleted { get; set; }

        /// <summary>
        /// Null until a caller assigns a list; each entry pairs a PrioritizationId with a
        /// PrioritizationItemId.
        /// </summary>
        public List<DTOPrioritizationItemInProject> DemandItemIdByProject { get; set; }
    }
}
