/*
 * Flat row describing one project together with the titles, acronyms, names and colours of its
 * related instance, area, system, cost center, criticity, difficulty, status and type. It also
 * carries schedule dates, day counters, approval stamps and final scores. The class has no
 * constructor and no logic, so every value comes from whoever fills it. Until set, non-nullable
 * numbers are 0 and CreatedAt is DateTime.MinValue. Related records appear as an Id beside a
 * display text, not as object references, so nothing here loads or checks them.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectClosedSupportView
    {
        /// <summary>
        /// NrLine, Level and IsGroupHeader place the row in a hierarchical listing together with
        /// this name, and all three are nullable, so readers must handle rows that have no position
        /// at all.
        /// </summary>
        public string HierachizedName { get; set; }

        public int? NrLine { get; set; }

        public int? Level { get; set; }

        public bool? IsGroupHeader { get; set; }

        public int Id { get; set; }

        /// <summary>
        /// ParentId is nullable and ParentTitle is a separate copy of text, so nothing ties the
        /// title to the Id if either is changed alone.
        /// </summary>
        public int? ParentId { get; set; }

        public string ParentTitle { get; set; }

        public int InstanceId { get; set; }

        public string InstanceName { get; set; }

        public string VisibleToInstance { get; set; }

        public string DemandItemByProject { get; set; }

        public string DemandItemIdByProject { get; set; }

        public int AreaId { get; set; }

        public string AreaName { get; set; }

        public int? SystemId { get; set; }

        public string SystemName { get; set; }

        /// <summary>
        /// CostCenterId is a string, unlike the integer keys around it, so lookups and comparisons
        /// on it are textual.
        /// </summary>
        public string CostCenterId { get; set; }

        public string CostCenterName { get; set; }

        public int ProjectCriticityId { get; set; }

        public string ProjectCriticityTitle { get; set; }

        public string ProjectCriticityAcronym { get; set; }

        /// <summary>
        /// Colours are plain strings with no format check; whatever text is stored is passed on as
        /// is.
        /// </summary>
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

        public DateTime? Target { get; set; }

        /// <summary>
        /// Effort values are non-nullable ints, so a missing value reads as 0 hours rather than as
        /// unknown.
        /// </summary>
        public int EstimatedEffortInHour { get; set; }

        public int RealizedEffortInHour { get; set; }

        public decimal? CalculatedPctCompleted { get; set; }

        /// <summary>
        /// Dev, UAT and PRD each follow the same pattern: an estimated start, a realized start, a
        /// realized end and a nullable day count. The counts are stored values; this class does not
        /// derive them from the dates.
        /// </summary>
        public DateTime? EstimatedDevStart { get; set; }

        public DateTime? RealizedDevStart { get; set; }

        public DateTime? RealizedDevEnd { get; set; }

        public int? DaysUnderDevelopment { get; set; }

        public DateTime? EstimatedUatStart { get; set; }

        public DateTime? RealizedUatStart { get; set; }

        public DateTime? RealizedUatEnd { get; set; }

        public int? DaysUnderUat { get; set; }

        public DateTime? EstimatedPrdStart { get; set; }

        public DateTime? RealizedPrdStart { get; set; }

        public DateTime? RealizedPrdEnd { get; set; }

        public int? DaysUnderDeploy { get; set; }

        public int? DaysSinceProjectCreation { get; set; }

        public int? DaysAlive { get; set; }

        public int HoursByDay { get; set; }

        /// <summary>
        /// OrderBy and ThenBy are strings here, while the step classes use ints; ordering them
        /// sorts text, so "10" sorts before "9".
        /// </summary>
        public string OrderBy { get; set; }

        public string ThenBy { get; set; }

        /// <summary>
        /// Each approval is a triple: By holds an identifier string, ByName the display name and At
        /// a nullable time that stays null while nothing is recorded. The same shape repeats for
        /// UAT, PRD, CR QA, disabled and closed.
        /// </summary>
        public string DerivationReason { get; set; }

        public string DerivationApprovalBy { get; set; }

        public DateTime? DerivationApprovalAt { get; set; }

        public string DerivationApprovalByName { get; set; }

        public string ProjectManagerId { get; set; }

        public string ProjectManagerName { get; set; }

        public string UatApprovalBy { get; set; }

        public DateTime? UatApprovalAt { get; set; }

        public string UatApprovalByName { get; set; }

        public string PrdApprovalBy { get; set; }

        public DateTime? PrdApprovalAt { get; set; }

        public string PrdApprovalByName { get; set; }

        public string CrQaApprovalBy { get; set; }

        public DateTime? CrQaApprovalAt { get; set; }

        public string CrQaApprovalByName { get; set; }

        public string CreatedBy { get; set; }

        /// <summary>
        /// This CreatedAt is not nullable and no constructor sets it, so an unfilled row reports
        /// DateTime.MinValue.
        /// </summary>
        public DateTime CreatedAt { get; set; }

        public string CreatedByName { get; set; }

        public string DisabledBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        public string DisabledByName { get; set; }

        public string ClosedBy { get; set; }

        public DateTime? ClosedDate { get; set; }

        public string ClosedByName { get; set; }

        /// <summary>
        /// The final ordering and scoring values are nullable, so sorting on them must place nulls
        /// explicitly.
        /// </summary>
        public int? FinalCriticityDisplayOrder { get; set; }

        public decimal? FinalScore { get; set; }

        public decimal? FinalPriority { get; set; }
    }
}
