/*
 * Carries one prioritization item for editing and listing. It holds the item's own columns:
 * criticity, difficulty, status and type ids, title, description, dates, loss amount, risk-control
 * flags, audit fields and item links. These are followed by display names and colours joined in
 * from lookups, the related instances, areas, projects and resources, and the final criticity and
 * priority fields.
 */
using System;

namespace JALNETRA.DataTransfer.PrioritizationItem
{
    public class DTOPrioritizationItem
    {
        public int Id { get; set; }
        public int PrioritizationId { get; set; }
        public int ProjectCriticityId { get; set; }
        public int ProjectDifficultyId { get; set; }
        public int ProjectStatusId { get; set; }
        public int ProjectTypeId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Perpetual { get; set; }
        public int AreaPriority { get; set; }
        public Nullable<DateTime> Target { get; set; }
        public string ClosedBy { get; set; }
        public Nullable<DateTime> ClosedDate { get; set; }
        public decimal EstimatedLossAmount { get; set; }
        public string NotifyRiskControl { get; set; }
        public string RiskControlAcknowledge { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<DateTime> DisabledAt { get; set; }
        public Nullable<int> OriginalPItemId { get; set; }
        public Nullable<int> LastPItemId { get; set; }
        /// <summary>
        /// itemsInstance and itemsArea are string arrays, while itemsProject is a single string, so
        /// code must fill and read them differently; either array may be null.
        /// </summary>
        public string[] itemsInstance { get; set; }
        public string[] itemsArea { get; set; }
        public string itemsProject { get; set; }
        public string PrioritizationScope { get; set; }
        public string ProjectCriticityName { get; set; }
        public string ProjectCriticityColor { get; set; }
        public string ProjectDifficultyName { get; set; }
        public string ProjectStatusName { get; set; }
        public string ProjectStatusColor { get; set; }
        public string ProjectTypeName { get; set; }
        public string ProjectTypeColor { get; set; }
        public string InstanceNames { get; set; }
        /// <summary>
        /// ResourceIds and the name fields are single strings rather than collections, so several
        /// values, if present, share one string in a format set by whoever fills it.
        /// </summary>
        public string ResourceIds { get; set; }
        public string ResourceChargeOfProjectNames { get; set; }
        public string ResourceNames { get; set; }
        public string AreaDemandName { get; set; }
        public string ProjectsName { get; set; }
        public int ProjectCriticityDisplayOrder { get; set; }
        public int ProjectDifficultyDisplayOrder { get; set; }
        public int ProjectTypeDisplayOrder { get; set; }
        public int ProjectStatusDisplayOrder { get; set; }
        /// <summary>
        /// Plain bool that stays false unless set.
        /// </summary>
        public bool IsRowReprioritized { get; set; }
        /// <summary>
        /// Nullable, so items without an instance owner order carry null, and sorting code must
        /// decide where to place them.
        /// </summary>
        public Nullable<int> InstanceOwnerOrder { get; set; }
        /// <summary>
        /// The FinalCriticity fields are separate from the ProjectCriticity fields, and nothing in
        /// this class keeps them equal.
        /// </summary>
        public int FinalCriticityId { get; set; }
        public int FinalCriticityOrder { get; set; }
        public string FinalCriticityName { get; set; }
        public string FinalCriticityColor { get; set; }
        public int FinalPriorityOrder { get; set; }
    }
}
