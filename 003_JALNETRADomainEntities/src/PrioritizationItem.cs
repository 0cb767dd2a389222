/*
 * Describes one item raised in a prioritization. It carries ids for criticity, difficulty, status
 * and type, plus a title, area priority, target and closing data, an estimated loss and
 * risk-control flags. It can also hold actions, cross-area and cross-instance links, projects,
 * resources, scores, systems and questionnaires, each as a collection the constructor creates
 * empty. Besides the required PrioritizationId, it has two nullable keys, OriginalPItemId and
 * LastPItemId, each paired by suffix with a Prioritization reference.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class PrioritizationItem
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
        public Nullable<System.DateTime> Target { get; set; }
        public string ClosedBy { get; set; }
        public Nullable<System.DateTime> ClosedDate { get; set; }
        /// <summary>
        /// Because this is a decimal, the loss amount is kept exactly and avoids binary
        /// floating-point rounding.
        /// </summary>
        public decimal EstimatedLossAmount { get; set; }
        public string NotifyRiskControl { get; set; }
        public string RiskControlAcknowledge { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        /// <summary>
        /// Both keys are nullable, so an item may have neither link; only PrioritizationId is a
        /// required int.
        /// </summary>
        public Nullable<int> OriginalPItemId { get; set; }
        public Nullable<int> LastPItemId { get; set; }

        public virtual ICollection<PrioritizationItemAction> PrioritizationItemAction { get; set; }
        public virtual ICollection<PrioritizationItemCrossArea> PrioritizationItemCrossArea { get; set; }
        public virtual ICollection<PrioritizationItemCrossInstance> PrioritizationItemCrossInstance { get; set; }
        public virtual ICollection<PrioritizationItemProject> PrioritizationItemProject { get; set; }
        public virtual ICollection<PrioritizationItemResource> PrioritizationItemResource { get; set; }
        public virtual ICollection<PrioritizationItemScore> PrioritizationItemScore { get; set; }
        public virtual ICollection<PrioritizationItemSystem> PrioritizationItemSystem { get; set; }
        public virtual ICollection<Questionaire> Questionaire { get; set; }
        /// <summary>
        /// These three references share their suffixes with LastPItemId, OriginalPItemId and
        /// PrioritizationId. They mirror the three PrioritizationItem_* lists on Prioritization.
        /// </summary>
        public virtual Prioritization Prioritization_LastPItemId { get; set; }
        public virtual Prioritization Prioritization_OriginalPItemId { get; set; }
        public virtual Prioritization Prioritization_PrioritizationId { get; set; }
        public virtual ProjectCriticity ProjectCriticity { get; set; }
        public virtual ProjectDifficulty ProjectDifficulty { get; set; }
        public virtual ProjectStatus ProjectStatus { get; set; }
        public virtual ProjectType ProjectType { get; set; }

        /// <summary>
        /// Perpetual starts as "N", EstimatedLossAmount as 0 and CreatedAt as local time. Target,
        /// ClosedDate and DisabledAt remain null. All eight child collections are created empty, so
        /// items can be added to a new object without null checks.
        /// </summary>
        public PrioritizationItem()
        {
            Perpetual = "N";
            EstimatedLossAmount = 0;
            CreatedAt = System.DateTime.Now;
            PrioritizationItemAction = new List<PrioritizationItemAction>();
            PrioritizationItemCrossArea = new List<PrioritizationItemCrossArea>();
            PrioritizationItemCrossInstance = new List<PrioritizationItemCrossInstance>();
            PrioritizationItemProject = new List<PrioritizationItemProject>();
            PrioritizationItemResource = new List<PrioritizationItemResource>();
            PrioritizationItemScore = new List<PrioritizationItemScore>();
            PrioritizationItemSystem = new List<PrioritizationItemSystem>();
            Questionaire = new List<Questionaire>();
        }
    }


}
