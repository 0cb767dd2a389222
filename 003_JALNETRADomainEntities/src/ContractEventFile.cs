/*
 * Attaches a file to a contract event, keyed by ContractEventId, as byte content with a file name,
 * MIME type and display metadata. OrderBy begins at 0 instead of null and CreatedAt at the
 * construction time, and the class declares no navigation property.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class ContractEventFile
    {
        public int Id { get; set; }
        public int ContractEventId { get; set; }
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

        public ContractEventFile()
        {
            this.OrderBy = 0;
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
