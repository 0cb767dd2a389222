/*
 * One file attached to a prioritization item: its bytes in FileObject, with FileName, MimeType and
 * an order.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class PrioritizationItemFile
    {
        public int Id { get; set; }
        public int PrioritizationItemId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// The whole file content is held in memory in this array.
        /// </summary>
        public byte[] FileObject { get; set; }
        public string MimeType { get; set; }
        public Nullable<int> OrderBy { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public PrioritizationItemFile()
        {
            // OrderBy starts at 0 rather than null, though the type allows null.
            this.OrderBy = new Nullable<int>(0);
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
