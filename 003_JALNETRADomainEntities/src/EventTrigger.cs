/*
 * Lookup value for contract events, with a decimal Weight, a DisplayOrder, an Active flag and two
 * display colors.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class EventTrigger
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// decimal, so fractional weights are kept exactly.
        /// </summary>
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// The constructor leaves this unset, so it holds DateTime.MinValue until assigned.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }

        public virtual ICollection<ContractEvent> ContractEvent { get; set; }

        public EventTrigger()
        {
            this.Active = "Y";
            // Colors are stored as strings and both start as the name "White".
            this.BgColor = "White";
            this.ChartBgColor = "White";
            this.ContractEvent = new List<ContractEvent>();
        }
    }
}
