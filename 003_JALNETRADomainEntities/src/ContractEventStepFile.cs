/*
 * Stores a file for a contract event step, keyed by ContractEventStepId, as bytes plus FileName
 * and MimeType, with a nullable OrderBy. Its fields and defaults match
 * ClosedContractEventStepFile: OrderBy starts at 0 and CreatedAt at DateTime.Now.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class ContractEventStepFile
    {
        public int Id { get; set; }
        public int ContractEventStepId { get; set; }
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

        public ContractEventStepFile()
        {
            this.OrderBy = 0;
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
