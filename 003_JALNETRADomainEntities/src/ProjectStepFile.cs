/*
 * Stores one file attached to a project step, keeping the whole content as a byte array beside its
 * name and MIME type, keyed by ProjectStepId.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectStepFile
    {
        public ProjectStepFile()
        {
            OrderBy = 0;
            // CreatedAt is set to local DateTime.Now at construction. OrderBy is nullable but
            // starts at 0.
            CreatedAt = DateTime.Now;
        }

        public int Id { get; set; }

        public int ProjectStepId { get; set; }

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
