/*
 * Carries one file attached to a project step: its raw bytes, file name and MIME type, display
 * fields and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStep
{
    public class DTOProjectStepFile
    {
        #region Property

        public int Id { get; set; }

        public int ProjectStepId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Holds the whole file content in memory, so a large file makes this object equally large.
        /// </summary>
        public byte[] FileObject { get; set; }

        public Nullable<int> OrderBy { get; set; }

        public string CreatedBy { get; set; }

        public System.DateTime CreatedAt { get; set; }

        public string DisabledBy { get; set; }

        public Nullable<System.DateTime> DisabledAt { get; set; }

        public string FileName { get; set; }

        public string MimeType { get; set; }

        #endregion
    }
}
