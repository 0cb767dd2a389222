/*
 * Describes one release of a project. It holds a status, tag, title, description, email flag and
 * content, release date, branch and tag ids, and audit and closing fields. It owns its release
 * contents and tests. The constructor sets SendEmail to "N", sets ReleaseDate and CreationAt to
 * local time, and creates both collections empty.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class Release
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public int ProjectReleaseStatusId { get; set; }
        public string ReleaseTag { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// SendEmail starts as "N", and EmailContent is stored independently of that flag.
        /// </summary>
        public string SendEmail { get; set; }
        public string EmailContent { get; set; }
        /// <summary>
        /// ReleaseDate defaults to the construction time, so a release whose date is never set
        /// carries the moment the object was built.
        /// </summary>
        public System.DateTime ReleaseDate { get; set; }
        public string CvcBranchId { get; set; }
        public string CvcTagId { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string ClosedBy { get; set; }
        /// <summary>
        /// ClosedAt and DisabledAt are nullable and stay null until they are set.
        /// </summary>
        public Nullable<System.DateTime> ClosedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual ICollection<ReleaseContent> ReleaseContent { get; set; }
        public virtual ICollection<Test> Test { get; set; }
        public virtual Project Project { get; set; }
        public virtual ProjectStatus ProjectStatus { get; set; }

        /// <summary>
        /// ReleaseDate and CreationAt each read DateTime.Now separately, so they can differ by a
        /// few ticks.
        /// </summary>
        public Release()
        {
            SendEmail = "N";
            ReleaseDate = System.DateTime.Now;
            CreationAt = System.DateTime.Now;
            ReleaseContent = new List<ReleaseContent>();
            Test = new List<Test>();
        }
    }

}
