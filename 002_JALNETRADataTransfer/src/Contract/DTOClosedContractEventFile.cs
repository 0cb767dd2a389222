/*
 * Carries one file record tied to a contract event by ContractEventId. The raw bytes are held in
 * memory together with the file's name, MIME type, ordering and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOClosedContractEventFile
    {
        public int Id { get; set; }
        public int ContractEventId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Holds the whole file content as bytes; nothing in this class limits its size.
        /// </summary>
        public byte[] FileObject { get; set; }
        public string MimeType { get; set; }
        public Nullable<int> OrderBy { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    }
}
