/*
 * Defines one contract status with a title, weight, display order, colours and audit columns, and
 * lists the contracts that carry it. The constructor marks it active, sets both colours and starts
 * with an empty contract list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ContractStatus
    {
        public ContractStatus()
        {
            this.Active = "Y";
            // CreatedAt receives the current local date and time when the object is constructed.
            this.CreatedAt = DateTime.Now;
            // The two colour defaults differ in letter case ("white" and "White"), so any code
            // that compares these strings must allow for both forms.
            this.BgColor = "white";
            this.ChartBgColor = "White";

            this.Contract = new List<Contract>();
        }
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
    }
}
