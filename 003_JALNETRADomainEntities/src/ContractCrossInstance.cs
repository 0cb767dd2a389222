/*
 * Links a contract to an instance through the ContractId and InstanceId pair, with no separate Id.
 * The constructor defaults IsOwner to "Y", so any link not told otherwise is marked as owner, and
 * it stamps CreatedAt.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class ContractCrossInstance
    {
        public int ContractId { get; set; }
        public int InstanceId { get; set; }
        public string IsOwner { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public virtual Contract Contract { get; set; }
        public virtual Instance Instance { get; set; }

        public ContractCrossInstance()
        {
            this.IsOwner = "Y";
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
