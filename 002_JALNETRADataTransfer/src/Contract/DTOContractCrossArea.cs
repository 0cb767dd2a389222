/*
 * Links a contract to an area by the pair ContractId and AreaId, with an IsOwner flag stored as a
 * string.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOContractCrossArea
    {
        public int ContractId { get; set; }
        public int AreaId { get; set; }
        public string IsOwner { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
    }
}
