/*
 * Central project record: it belongs to an Instance and an Area, optionally to a system and a
 * parent project, and points to lookups for criticity, difficulty, status, type and cost
 * calculation method. It tracks estimated and realized effort in hours, estimated start dates and
 * realized start and end dates for dev, UAT and production, each approval as a user string with a
 * time, and percent completed. Steps, baselines, step predecessors, releases, questionnaires and
 * prioritization links are collections that the constructor starts empty.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class Project
    {
        public int Id { get; set; }
        /// <summary>
        /// Nullable, so a project may stand alone; Project1 is the single self-reference and
        /// Project2 the collection.
        /// </summary>
        public Nullable<int> ParentId { get; set; }
        public int InstanceId { get; set; }
        public int AreaId { get; set; }
        /// <summary>
        /// SystemId is nullable while InstanceId and AreaId are not, so every project carries an
        /// instance and area Id.
        /// </summary>
        public Nullable<int> SystemId { get; set; }
        /// <summary>
        /// The cost center key is a string, unlike the other foreign Ids.
        /// </summary>
        public string CostCenterId { get; set; }
        public int ProjectCriticityId { get; set; }
        public int ProjectDifficultyId { get; set; }
        public int ProjectStatusId { get; set; }
        public int ProjectTypeId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string BenefitSaving { get; set; }
        public string Outstanding { get; set; }
        public Nullable<System.DateTime> Target { get; set; }
        /// <summary>
        /// Whole hours; both effort counts start at 0.
        /// </summary>
        public int EstimatedEffortInHour { get; set; }
        public int RealizedEffortInHour { get; set; }
        public Nullable<System.DateTime> EstimatedDevStart { get; set; }
        /// <summary>
        /// OrderBy and ThenBy are strings starting at "0"; if compared as text, "10" comes before
        /// "9".
        /// </summary>
        public string OrderBy { get; set; }
        public string ThenBy { get; set; }
        public string DerivationReason { get; set; }
        /// <summary>
        /// Each approval pairs a user string with a nullable time; both stay null until set.
        /// </summary>
        public string DerivationApprovalBy { get; set; }
        public Nullable<System.DateTime> DerivationApprovalAt { get; set; }
        /// <summary>
        /// String user key; SystemUser_ProjectManagerId is the SystemUser navigation for it.
        /// </summary>
        public string ProjectManagerId { get; set; }
        public string UatApprovalBy { get; set; }
        public Nullable<System.DateTime> UatApprovalAt { get; set; }
        public string PrdApprovalBy { get; set; }
        public Nullable<System.DateTime> PrdApprovalAt { get; set; }
        public string CrQaApprovalBy { get; set; }
        public Nullable<System.DateTime> CrQaApprovalAt { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string ClosedBy { get; set; }
        public Nullable<System.DateTime> ClosedDate { get; set; }
        /// <summary>
        /// Starts at 8; it is a plain int with no range check here.
        /// </summary>
        public int HoursByDay { get; set; }
        public Nullable<System.DateTime> RealizedDevStart { get; set; }
        public Nullable<System.DateTime> EstimatedUatStart { get; set; }
        public Nullable<System.DateTime> RealizedUatStart { get; set; }
        public Nullable<System.DateTime> EstimatedPrdStart { get; set; }
        public Nullable<System.DateTime> RealizedPrdStart { get; set; }
        public Nullable<System.DateTime> RealizedDevEnd { get; set; }
        public Nullable<System.DateTime> RealizedUatEnd { get; set; }
        public Nullable<System.DateTime> RealizedPrdEnd { get; set; }
        /// <summary>
        /// decimal starting at 0M; nothing here fixes its scale or range.
        /// </summary>
        public decimal PctCompleted { get; set; }
        /// <summary>
        /// Non-nullable, so a new project holds 0 until a method is chosen.
        /// </summary>
        public int ProjectCostCalcMethodId { get; set; }
    
        public virtual ICollection<PrioritizationItemProject> PrioritizationItemProject { get; set; }
        public virtual ICollection<Project> Project2 { get; set; }
        public virtual ICollection<ProjectBaseline> ProjectBaseline { get; set; }
        public virtual ICollection<ProjectStep> ProjectStep { get; set; }
        public virtual ICollection<ProjectStepBaseline> ProjectStepBaseline { get; set; }
        public virtual ICollection<ProjectStepPredecessor> ProjectStepPredecessor { get; set; }
        public virtual ICollection<Questionaire> Questionaire { get; set; }
        public virtual ICollection<Release> Release { get; set; }
        public virtual ICollection<SystemUserProjectStepTree> SystemUserProjectStepTree { get; set; }
        public virtual Area Area { get; set; }
        public virtual CostCenter CostCenter { get; set; }
        public virtual Instance Instance { get; set; }
        public virtual Project Project1 { get; set; }
        public virtual ProjectCriticity ProjectCriticity { get; set; }
        public virtual ProjectDifficulty ProjectDifficulty { get; set; }
        public virtual ProjectStatus ProjectStatus { get; set; }
        public virtual ProjectType ProjectType { get; set; }
        public virtual SystemEntity SystemEntity { get; set; }
        public virtual SystemUser SystemUser_ProjectManagerId { get; set; }
        public virtual ProjectCostCalcMethod ProjectCostCalcMethod { get; set; }

        public Project()
        {
            this.EstimatedEffortInHour = 0;
            this.RealizedEffortInHour = 0;
            this.OrderBy = "0";
            this.ThenBy = "0";
            // Local clock time, not UTC.
            this.CreatedAt = System.DateTime.Now;
            this.HoursByDay = 8;
            this.PctCompleted = 0M;
            // All nine collections start empty, so code can add steps, baselines or links to a new
            // project without a null check.
            this.PrioritizationItemProject = new List<PrioritizationItemProject>();
            this.Project2 = new List<Project>();
            this.ProjectBaseline = new List<ProjectBaseline>();
            this.ProjectStep = new List<ProjectStep>();
            this.ProjectStepBaseline = new List<ProjectStepBaseline>();
            this.ProjectStepPredecessor = new List<ProjectStepPredecessor>();
            this.Release = new List<Release>();
            this.SystemUserProjectStepTree = new List<SystemUserProjectStepTree>();
            this.Questionaire = new List<Questionaire>();
        }
    }
}
