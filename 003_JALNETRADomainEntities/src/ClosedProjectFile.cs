/*
 * Stores a project file's content as a byte array alongside FileName, MimeType and an OrderBy
 * position, linked to its project only by ProjectId. Construction sets OrderBy to 0, so a file
 * never given a position sorts the same as one explicitly placed at 0. It also stamps CreatedAt.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class ClosedProjectFile
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public byte[] FileObject { get; set; }
        public string MimeType { get; set; }
        public Nullable<int> OrderBy { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public ClosedProjectFile()
        {
            this.OrderBy = 0;
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
