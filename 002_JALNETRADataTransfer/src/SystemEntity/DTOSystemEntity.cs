/*
 * Holds one system entry under a contract, with an optional ParentId that lets entries nest, plus
 * an external id, active flag, decommission reason and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.SystemEntity
{
    public class DTOSystemEntity
    {
        public int Id { get; set; }
        public int ContractId { get; set; }
        public int SystemTypeId { get; set; }
        public string ExternalId { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Active { get; set; }
        public string ReasonOfDecom { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        /// <summary>
        /// These navigation objects are separate from the ContractId and SystemTypeId values, so
        /// either object may be null while its id is set.
        /// </summary>
        public virtual DataTransfer.SystemType.DTOSystemType SystemType { get; set; }
        public virtual DataTransfer.Contract.DTOContract Contract { get; set; }
    }
}
