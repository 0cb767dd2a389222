/*
 * Holds one flat row for a test issue logged against a release. It carries the step, issue status,
 * test status and criticity, each with its title and background color, along with audit fields
 * stored as pairs of user id and name.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class VwTestReleaseView
    {
        public int Id { get; set; }
        public int ReleaseId { get; set; }
        public int ProjectStepId { get; set; }
        public string ProjectStepNodeName { get; set; }
        public int IssueStatusId { get; set; }
        public string IssueStatusTitle { get; set; }
        public string IssueStatusBgColor { get; set; }
        public int TestStatusId { get; set; }
        public string TestStatusTitle { get; set; }
        public string TestStatusBgColor { get; set; }
        public int IssueCriticityId { get; set; }
        public string IssueCriticityTitle { get; set; }
        public string IssueCriticityAcronym { get; set; }
        public int IssueCriticityDisplayOrder { get; set; }
        public string IssueCriticityBgColor { get; set; }
        public int FixingOrder { get; set; }
        public string Location { get; set; }
        public string Error { get; set; }
        public string Answer { get; set; }
        public string ProjectStepResourceName { get; set; }
        public string ScreenShot { get; set; }
        public string SendEmailWhenFixed { get; set; }
        /// <summary>
        /// EstimatedWork is measured in the unit named by TimeUnitId, while EstimatedWorkInHour is
        /// a separate hour figure. They are independent properties, so setting one does not update
        /// the other.
        /// </summary>
        public decimal EstimatedWork { get; set; }
        public int TimeUnitId { get; set; }
        public string TimeUnitTitle { get; set; }
        public decimal EstimatedWorkInHour { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedByName { get; set; }
        public string FixedBy { get; set; }
        /// <summary>
        /// FixedAt and DisabledAt are nullable while CreatedAt is not, so only creation is sure to
        /// have a timestamp.
        /// </summary>
        public DateTime? FixedAt { get; set; }
        public string FixedByName { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public string DisabledByName { get; set; }
    }
}
