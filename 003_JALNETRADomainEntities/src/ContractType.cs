/*
 * Describes a contract type with a title, Weight, DisplayOrder and two colour strings, and lists
 * the contracts and event templates that use it. New types start with Active "Y", both colours set
 * to "White" and empty Contract and EventTemplate collections. CreatedAt stays at
 * DateTime.MinValue until set.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class ContractType
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }
        public virtual ICollection<Contract> Contract { get; set; }
        public virtual ICollection<EventTemplate> EventTemplate { get; set; }

        public ContractType()
        {
            this.Active = "Y";
            this.BgColor = "White";
            this.ChartBgColor = "White";
            this.Contract = new List<Contract>();
            this.EventTemplate = new List<EventTemplate>();
        }
    }
}
