/*
 * Defines a budget item category that can nest under another through ParentId, with
 * BudgetItemType1 as a single related type and BudgetItemType2 as a collection of them. New types
 * default IsRunTheCompany and Active to "Y" and start with empty item and child lists, while
 * CreatedAt keeps DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class BudgetItemType
    {
        public int Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string IsRunTheCompany { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DsabledAt { get; set; }
        public virtual ICollection<BudgetItem> BudgetItem { get; set; }
        public virtual ICollection<BudgetItemType> BudgetItemType2 { get; set; }
        public virtual BudgetItemType BudgetItemType1 { get; set; }

        public BudgetItemType()
        {
            this.IsRunTheCompany = "Y";
            this.Active = "Y";
            this.BudgetItem = new List<BudgetItem>();
            this.BudgetItemType2 = new List<BudgetItemType>();
        }
    }
}
