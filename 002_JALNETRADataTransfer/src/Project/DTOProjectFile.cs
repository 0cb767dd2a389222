/*
 * Plain data holder for one project file: its project, names, MIME type and raw bytes, an optional
 * order value, and created and disabled stamps.
 */
using System;

namespace JALNETRA.DataTransfer.Project
{
    /// <summary>
    /// File attached to a project; FileObject carries the whole content in memory.
    /// </summary>
    public class DTOProjectFile
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// The bytes travel inline with the object, so the file's size counts toward each service
        /// message that carries it.
        /// </summary>
        public byte[] FileObject { get; set; }
        public string MimeType { get; set; }
        /// <summary>
        /// Nullable, so a file may have no order value, and readers must handle null.
        /// </summary>
        public Nullable<int> OrderBy { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    }
}
