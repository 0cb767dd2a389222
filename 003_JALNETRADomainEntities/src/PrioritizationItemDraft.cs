/*
 * Flat, editable shape of a prioritization item: the raw Ids and fields of the item sit next to
 * display values such as the names, colors and display orders of its criticity, difficulty, status
 * and type, the area demand name, and lists of instance names, project names, resources and
 * scores. There is no constructor, so every list is null and every display order is 0 until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class PrioritizationItemDraft
    {
        public int Id { get; set; }
        public int PrioritizationId { get; set; }
        public int ProjectCriticityId { get; set; }
        public int ProjectDifficultyId { get; set; }
        public int ProjectStatusId { get; set; }
        public int ProjectTypeId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Perpetual, NotifyRiskControl and RiskControlAcknowledge are plain strings; no value is
        /// checked or defaulted here.
        /// </summary>
        public string Perpetual { get; set; }
        public int AreaPriority { get; set; }
        public Nullable<System.DateTime> Target { get; set; }
        public string ClosedBy { get; set; }
        public Nullable<System.DateTime> ClosedDate { get; set; }
        /// <summary>
        /// decimal, so the amount is kept exactly.
        /// </summary>
        public decimal EstimatedLossAmount { get; set; }
        public string NotifyRiskControl { get; set; }
        public string RiskControlAcknowledge { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        /// <summary>
        /// Both Ids are nullable, so a draft need not point to an earlier or a latest item.
        /// </summary>
        public Nullable<int> OriginalPItemId { get; set; }
        public Nullable<int> LastPItemId { get; set; }
        /// <summary>
        /// itemsProject and ProjectsName are separate string lists; nothing here keeps them in
        /// step.
        /// </summary>
        public List<string> itemsProject { get; set; }
        public string PrioritizationScope { get; set; }
        public string ProjectCriticityName { get; set; }
        public string ProjectCriticityColor { get; set; }
        public string ProjectDifficultyName { get; set; }
        public string ProjectStatusName { get; set; }
        public string ProjectStatusColor { get; set; }
        public string ProjectTypeName { get; set; }
        public string ProjectTypeColor { get; set; }
        public List<string> InstanceNames { get; set; }
        public List<PrioritizationItemResource> Resources { get; set; }
        public string AreaDemandName { get; set; }
        public List<string> ProjectsName { get; set; }
        /// <summary>
        /// Display orders are non-nullable ints, so they read 0 until filled.
        /// </summary>
        public int ProjectCriticityDisplayOrder { get; set; }
        public int ProjectDifficultyDisplayOrder { get; set; }
        public int ProjectTypeDisplayOrder { get; set; }
        public int ProjectStatusDisplayOrder { get; set; }
        public List<PrioritizationItemScore> PrioritizationItemScore { get; set; }
    }
}
