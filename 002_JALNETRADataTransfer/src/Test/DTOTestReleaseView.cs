/*
 * Flattens one test of a release into a display row. It holds the stored test fields plus titles,
 * acronyms, a display order and background colors for the issue status, test status and criticity.
 * It also carries the project step and resource names, the time unit title, and display names for
 * the users who created, fixed and disabled the test.
 */
using System;

namespace JALNETRA.DataTransfer.Test
{
    public class DTOTestReleaseView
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
        /// <summary>
        /// IssueCriticityDisplayOrder is a sort value for the criticity and is separate from
        /// FixingOrder.
        /// </summary>
        public int IssueCriticityDisplayOrder { get; set; }
        public string IssueCriticityBgColor { get; set; }
        public int FixingOrder { get; set; }
        public string Location { get; set; }
        public string Error { get; set; }
        public string Answer { get; set; }
        public string ProjectStepResourceName { get; set; }
        public string ScreenShot { get; set; }
        public string SendEmailWhenFixed { get; set; }
        public decimal EstimatedWork { get; set; }
        public int TimeUnitId { get; set; }
        public string TimeUnitTitle { get; set; }
        public decimal EstimatedWorkInHour { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedByName { get; set; }
        public string FixedBy { get; set; }
        public Nullable<System.DateTime> FixedAt { get; set; }
        /// <summary>
        /// Each name property is display text for the user id in the property before it, and none
        /// of them is derived here.
        /// </summary>
        public string FixedByName { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string DisabledByName { get; set; }
    }
}
