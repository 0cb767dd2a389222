/*
 * Stores one file attached to a project, keeping the file's whole content in memory as a byte
 * array next to its name and MIME type.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectFile
    {
        public ProjectFile()
        {
            OrderBy = 0;
            // CreatedAt is taken from local DateTime.Now at construction, not at save time.
            // OrderBy is nullable but starts at 0.
            CreatedAt = DateTime.Now;
        }

        public int Id { get; set; }

        public int ProjectId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string FileName { get; set; }

        public byte[] FileObject { get; set; }

        public string MimeType { get; set; }

        public int? OrderBy { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedAt { get; set; }

        public string DisabledBy { get; set; }

        public DateTime? DisabledAt { get; set; }
    }
}
