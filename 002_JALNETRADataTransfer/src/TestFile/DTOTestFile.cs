/*
 * Holds one file attached to a test through TestId, with its content as a byte array, its file
 * name and MIME type, a nullable OrderBy and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.TestFile
{
    public class DTOTestFile
    {
        public int Id { get; set; }
        public int TestId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public byte[] FileObject { get; set; }
        public Nullable<int> OrderBy { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string FileName { get; set; }
        public string MimeType { get; set; }
    }
}
