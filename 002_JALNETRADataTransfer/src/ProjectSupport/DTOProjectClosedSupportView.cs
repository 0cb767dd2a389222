/*
 * Holds one row of a support item list as a flattened record. It carries tree position; instance,
 * area, system, cost center, criticity, difficulty, status and type values; Dev, Uat and Prd phase
 * dates; and the approval, creation, disable and closing users with display names. Nothing is
 * computed here: day counts, scores and priority arrive already filled, and each key sits beside
 * its display value without any check.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectSupport
{
    public class DTOProjectClosedSupportView
    {
        #region Property

        public string HierachizedName { get; set; }

        public Nullable<int> NrLine { get; set; }

        public Nullable<int> Level { get; set; }

        /// <summary>
        /// Nullable here, unlike the bool IsGroupHeader of the step tree rows.
        /// </summary>
        public Nullable<bool> IsGroupHeader { get; set; }

        public int Id { get; set; }

        public Nullable<int> ParentId { get; set; }

        public string ParentTitle { get; set; }

        public int InstanceId { get; set; }

        public string InstanceName { get; set; }

        public string VisibleToInstance { get; set; }

        public string DemandItemByProject { get; set; }

        /// <summary>
        /// The item list and its id list are separate strings; nothing here checks that they match
        /// in length or order.
        /// </summary>
        public string DemandItemIdByProject { get; set; }

        public int AreaId { get; set; }

        public string AreaName { get; set; }

        public Nullable<int> SystemId { get; set; }

        public string SystemName { get; set; }

        public string CostCenterId { get; set; }

        public string CostCenterName { get; set; }

        public int ProjectCriticityId { get; set; }

        public string ProjectCriticityTitle { get; set; }

        public string ProjectCriticityAcronym { get; set; }

        public string ProjectCriticityBgColor { get; set; }

        public int ProjectDifficultyId { get; set; }

        public string ProjectDifficultyAcronym { get; set; }

        public string ProjectDifficultyTitle { get; set; }

        public int ProjectStatusId { get; set; }

        public string ProjectStatusTitle { get; set; }

        public string ProjectStatusBgColor { get; set; }

        public int ProjectTypeId { get; set; }

        public string ProjectTypeTitle { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string BenefitSaving { get; set; }

        public string Outstanding { get; set; }

        public Nullable<System.DateTime> Target { get; set; }

        /// <summary>
        /// Whole hours as int, while the step classes hold hours as decimal.
        /// </summary>
        public int EstimatedEffortInHour { get; set; }

        public int RealizedEffortInHour { get; set; }

        public Nullable<decimal> CalculatedPctCompleted { get; set; }

        /// <summary>
        /// Each phase (Dev, Uat, Prd) has an estimated start, a realized start and end, and a
        /// days-under count, all nullable, so any of them can be left null.
        /// </summary>
        public Nullable<System.DateTime> EstimatedDevStart { get; set; }

        public Nullable<System.DateTime> RealizedDevStart { get; set; }

        public Nullable<System.DateTime> RealizedDevEnd { get; set; }

        public Nullable<int> DaysUnderDevelopment { get; set; }

        public Nullable<System.DateTime> EstimatedUatStart { get; set; }

        public Nullable<System.DateTime> RealizedUatStart { get; set; }

        public Nullable<System.DateTime> RealizedUatEnd { get; set; }

        public Nullable<int> DaysUnderUat { get; set; }

        public Nullable<System.DateTime> EstimatedPrdStart { get; set; }

        public Nullable<System.DateTime> RealizedPrdStart { get; set; }

        public Nullable<System.DateTime> RealizedPrdEnd { get; set; }

        public Nullable<int> DaysUnderDeploy { get; set; }

        /// <summary>
        /// Day counts are set by the source; none is derived from the dates in this class.
        /// </summary>
        public Nullable<int> DaysSinceProjectCreation { get; set; }

        public Nullable<int> DaysAlive { get; set; }

        /// <summary>
        /// A non-nullable int, so an unset value reads as zero.
        /// </summary>
        public int HoursByDay { get; set; }

        /// <summary>
        /// Sort keys are strings here, not ints as in the step classes, so ordering by them
        /// compares text: "10" sorts before "9".
        /// </summary>
        public string OrderBy { get; set; }

        public string ThenBy { get; set; }

        public string DerivationReason { get; set; }

        /// <summary>
        /// Each approval has a user key, a nullable time and a display name in the matching ByName
        /// field, and nothing here ties the name to the key.
        /// </summary>
        public string DerivationApprovalBy { get; set; }

        public Nullable<System.DateTime> DerivationApprovalAt { get; set; }

        public string DerivationApprovalByName { get; set; }

        public string ProjectManagerId { get; set; }

        public string ProjectManagerName { get; set; }

        public string UatApprovalBy { get; set; }

        public Nullable<System.DateTime> UatApprovalAt { get; set; }

        public string UatApprovalByName { get; set; }

        public string PrdApprovalBy { get; set; }

        public Nullable<System.DateTime> PrdApprovalAt { get; set; }

        public string PrdApprovalByName { get; set; }

        public string CrQaApprovalBy { get; set; }

        public Nullable<System.DateTime> CrQaApprovalAt { get; set; }

        public string CrQaApprovalByName { get; set; }

        public string CreatedBy { get; set; }

        public System.DateTime CreatedAt { get; set; }

        public string CreatedByName { get; set; }

        public string DisabledBy { get; set; }

        public Nullable<System.DateTime> DisabledAt { get; set; }

        public string DisabledByName { get; set; }

        public string ClosedBy { get; set; }

        /// <summary>
        /// ClosedDate and ClosedBy are optional, like the disable pair.
        /// </summary>
        public Nullable<System.DateTime> ClosedDate { get; set; }

        public string ClosedByName { get; set; }

        /// <summary>
        /// Ranking values set by the source; this class does not combine them.
        /// </summary>
        public Nullable<int> FinalCriticityDisplayOrder { get; set; }

        public Nullable<decimal> FinalScore { get; set; }

        public Nullable<decimal> FinalPriority { get; set; }

        #endregion
    }
}
