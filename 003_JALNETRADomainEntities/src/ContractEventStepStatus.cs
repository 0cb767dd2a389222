/*
 * Describes a status that contract events, contract event steps and event step templates can
 * reference. It has a title, Weight, DisplayOrder and background colour strings for screens and
 * charts. The constructor sets Active to "Y", sets both colours to "White" and creates all three
 * back-reference collections empty.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class ContractEventStepStatus
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Weight is a decimal and DisplayOrder an int, so weights can be fractional while display
        /// positions are whole numbers.
        /// </summary>
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }
        public virtual ICollection<ContractEvent> ContractEvent { get; set; }
        public virtual ICollection<ContractEventStep> ContractEventStep { get; set; }
        public virtual ICollection<EventStepTemplate> EventStepTemplate { get; set; }

        public ContractEventStepStatus()
        {
            this.Active = "Y";
            this.BgColor = "White";
            this.ChartBgColor = "White";
            this.ContractEvent = new List<ContractEvent>();
            this.ContractEventStep = new List<ContractEventStep>();
            this.EventStepTemplate = new List<EventStepTemplate>();
        }
    }
}
