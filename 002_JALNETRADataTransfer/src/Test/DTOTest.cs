/*
 * Holds one test finding within a release and a project step. It records where the finding
 * occurred and its error and answer text. It carries issue status, criticity and test status ids,
 * a fixing order, estimated work, a completion percentage, and audit fields for creation, fixing
 * and disabling.
 */
using System;

namespace JALNETRA.DataTransfer.Test
{
    public class DTOTest
    {
        public int Id { get; set; }
        public int ReleaseId { get; set; }
        public int ProjectStepId { get; set; }
        public int IssueStatusId { get; set; }
        public int IssueCriticityId { get; set; }
        public int FixingOrder { get; set; }
        public string Location { get; set; }
        public string Error { get; set; }
        public string Answer { get; set; }
        public string ScreenShot { get; set; }
        public string SendEmailWhenFixed { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string FixedBy { get; set; }
        public Nullable<System.DateTime> FixedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public decimal EstimatedWork { get; set; }
        public int TimeUnitId { get; set; }
        /// <summary>
        /// EstimatedWorkInHour is stored on its own and is not derived from EstimatedWork and
        /// TimeUnitId.
        /// </summary>
        public decimal EstimatedWorkInHour { get; set; }
        public int TestStatusId { get; set; }
        public decimal PctCompleted { get; set; }
    }
}
