/*
 * Joins a contract to an area through the ContractId and AreaId pair, with no Id of its own. New
 * links default IsOwner to "Y" and take their CreatedAt from DateTime.Now.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class ContractCrossArea
    {
        public int ContractId { get; set; }
        public int AreaId { get; set; }
        public string IsOwner { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public virtual Area Area { get; set; }
        public virtual Contract Contract { get; set; }

        public ContractCrossArea()
        {
            this.IsOwner = "Y";
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
