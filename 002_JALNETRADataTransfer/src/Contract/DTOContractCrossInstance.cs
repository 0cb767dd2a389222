/*
 * Links a contract to an instance through ContractId and InstanceId, with the IsOwner flag kept as
 * a string rather than a bool.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOContractCrossInstance
    {
        public int ContractId { get; set; }
        public int InstanceId { get; set; }
        public string IsOwner { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }

    }
}
