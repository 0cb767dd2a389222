/*
 * Work item of a project, carrying its schedule, flags, estimated and realized work and cost, and
 * the collections that link it to baselines, predecessors, resources, work entries, release
 * content and tests. The constructor puts every decimal at 0, flags at "N", StepType at "S" and
 * ProjectStepCostCalcMethodId at 1, and starts every collection as an empty list so callers can
 * add without null checks. TimeUnitId and CurrencyId are left at 0, unlike the template and
 * resource classes, which default them to 1. Nothing here computes totals or keeps the stored
 * numbers consistent with each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectStep
    {
        public ProjectStep()
        {
            Publish = "N";
            Testeable = "N";
            CalculatedPctCompleted = 0;
            ResourcePctCompleted = 0;
            EstimatedWork = 0;
            EstimatedWorkInHour = 0;
            EstimatedCost = 0;
            OrderBy = 0;
            ThenBy = 0;
            // CreationAt, not CreatedAt as in most sibling classes, is stamped with local
            // DateTime.Now when the object is built.
            CreationAt = DateTime.Now;
            RealizedWorkInHour = 0;
            RealizedCost = 0;
            StepType = "S";
            IsManualSchedule = "N";
            // ProjectStepCostCalcMethodId starts at 1, so a new step refers to the method with Id
            // 1 unless changed. The ProjectCostCalcMethod reference below is not set here.
            ProjectStepCostCalcMethodId = 1;
            ProjectStep2 = new List<ProjectStep>();
            ProjectStepBaseline = new List<ProjectStepBaseline>();
            ProjectStepPredecessor_ProjectStepId = new List<ProjectStepPredecessor>();
            ProjectStepPredecessor_ProjectStepPredecessorId = new List<ProjectStepPredecessor>();
            ProjectStepResource = new List<ProjectStepResource>();
            ProjectStepWork = new List<ProjectStepWork>();
            ReleaseContent = new List<ReleaseContent>();
            Test = new List<Test>();
        }

        public int Id { get; set; }

        public int? ParentId { get; set; }

        /// <summary>
        /// ProjectId is nullable here, while ProjectStepBaseline requires one, so copying a step
        /// without a project there needs a value supplied.
        /// </summary>
        public int? ProjectId { get; set; }

        public int ProjectStepStatusId { get; set; }

        public string Name { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string Note { get; set; }

        public string Outstanding { get; set; }

        public string UnitTestScript { get; set; }

        /// <summary>
        /// Publish, Testeable and IsManualSchedule are "Y"/"N"-style text flags that start as "N".
        /// </summary>
        public string Publish { get; set; }

        public string Testeable { get; set; }

        public decimal CalculatedPctCompleted { get; set; }

        public decimal ResourcePctCompleted { get; set; }

        /// <summary>
        /// EstimatedWork, TimeUnitId and EstimatedWorkInHour are stored separately; no conversion
        /// between them happens in this class.
        /// </summary>
        public decimal EstimatedWork { get; set; }

        public int TimeUnitId { get; set; }

        public decimal EstimatedWorkInHour { get; set; }

        public decimal EstimatedCost { get; set; }

        public int CurrencyId { get; set; }

        public DateTime? EstimatedCostDate { get; set; }

        public string EstimatedCostRationale { get; set; }

        public int? OrderBy { get; set; }

        public int? ThenBy { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreationAt { get; set; }

        public string DisabledBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        public decimal RealizedWorkInHour { get; set; }

        public decimal RealizedCost { get; set; }

        public string StepType { get; set; }

        public string IsManualSchedule { get; set; }

        public int ProjectStepCostCalcMethodId { get; set; }

        /// <summary>
        /// ProjectStep2 holds ProjectStep instances and ProjectStep1 a single one; together with
        /// ParentId they link a step to others of the same type.
        /// </summary>
        public virtual ICollection<ProjectStep> ProjectStep2 { get; set; }

        public virtual ICollection<ProjectStepBaseline> ProjectStepBaseline { get; set; }

        /// <summary>
        /// A ProjectStepPredecessor refers to two steps, so a step keeps one collection for rows
        /// naming it as ProjectStepId and another for rows naming it as ProjectStepPredecessorId.
        /// </summary>
        public virtual ICollection<ProjectStepPredecessor> ProjectStepPredecessor_ProjectStepId { get; set; }

        public virtual ICollection<ProjectStepPredecessor> ProjectStepPredecessor_ProjectStepPredecessorId { get; set; }

        public virtual ICollection<ProjectStepResource> ProjectStepResource { get; set; }

        public virtual ICollection<ProjectStepWork> ProjectStepWork { get; set; }

        public virtual ICollection<ReleaseContent> ReleaseContent { get; set; }

        public virtual ICollection<Test> Test { get; set; }

        public virtual Currency Currency { get; set; }

        public virtual Project Project { get; set; }

        public virtual ProjectStatus ProjectStatus { get; set; }

        public virtual ProjectStep ProjectStep1 { get; set; }

        public virtual TimeUnit TimeUnit { get; set; }

        public virtual ProjectCostCalcMethod ProjectCostCalcMethod { get; set; }
    }
}
