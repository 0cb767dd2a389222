/*
 * Has the same shape as the closed event file record, but the file belongs to a contract event
 * step through ContractEventStepId rather than to an event.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOClosedContractEventStepFile
    {
        public int Id { get; set; }
        public int ContractEventStepId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public byte[] FileObject { get; set; }
        public string MimeType { get; set; }
        /// <summary>
        /// Nullable, so a file can have no sort position, and any code that orders files must
        /// handle null.
        /// </summary>
        public Nullable<int> OrderBy { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    }
}
