/*
 * Records an action under a contract event step, with a description, an Outstanding string, an
 * optional Target date and an IsOfficial flag. The creation time lives in CreationAt, not
 * CreatedAt. The constructor sets it to DateTime.Now and sets IsOfficial to "Y".
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class ContractEventStepAction
    {
        public int Id { get; set; }
        public int ContractEventStepId { get; set; }
        public string Description { get; set; }
        public string Outstanding { get; set; }
        public Nullable<System.DateTime> Target { get; set; }
        public string IsOfficial { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public virtual ContractEventStep ContractEventStep { get; set; }

        public ContractEventStepAction()
        {
            this.IsOfficial = "Y";
            this.CreationAt = System.DateTime.Now;
        }
    }
}
