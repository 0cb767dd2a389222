/*
 * Describes one release of a project with its status key, tag, title, email settings, release
 * date, CvcBranchId and CvcTagId, plus ProjectName, ReleaseStatus and ReleaseStatusBgColor as
 * display text beside the keys.
 */
using System;

namespace JALNETRA.DataTransfer.Release
{
    public class DTORelease
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public int ProjectReleaseStatusId { get; set; }
        public string ReleaseTag { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// A string rather than a bool, like the other flags in these types.
        /// </summary>
        public string SendEmail { get; set; }
        public string EmailContent { get; set; }
        /// <summary>
        /// Non-nullable, so an unset release carries DateTime.MinValue, whereas ClosedAt and
        /// DisabledAt stay null.
        /// </summary>
        public DateTime ReleaseDate { get; set; }
        public string CvcBranchId { get; set; }
        public string CvcTagId { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreationAt { get; set; }
        public string ClosedBy { get; set; }
        public DateTime? ClosedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public string ProjectName { get; set; }
        public string ReleaseStatus { get; set; }
        public string ReleaseStatusBgColor { get; set; }
    }
}
