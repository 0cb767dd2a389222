/*
 * Holds a stored file for a contract event as raw bytes with its file name and MIME type, plus an
 * optional sort position. OrderBy is nullable yet starts at 0, and CreatedAt is stamped with
 * DateTime.Now. FileObject stays null until assigned, and the class has no Active flag or
 * navigation property.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class ClosedContractEventFile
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

        public ClosedContractEventFile()
        {
            this.OrderBy = 0;
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
