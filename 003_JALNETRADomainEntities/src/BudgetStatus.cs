/*
 * Lists a budget status with a title, a decimal Weight, an int DisplayOrder and two colour strings
 * for display, along with the budgets that carry that status. The constructor sets Active to "Y",
 * BgColor to "white", ChartBgColor to "White" and Budget to an empty list.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class BudgetStatus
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
        public Nullable<System.DateTime> DsabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }
        public virtual ICollection<Budget> Budget { get; set; }

        public BudgetStatus()
        {
            this.Active = "Y";
            this.BgColor = "white";
            this.ChartBgColor = "White";
            this.Budget = new List<Budget>();
        }
    }
}
