/*
 * Describes a budget for a fiscal year, tied to an instance, a status and a currency by int ids
 * and to a string TaxId, with StartAt and EndsAt bounding its period. Budget1 is a single Budget
 * and Budget2 a collection of Budgets, so a budget can refer to one other budget while many
 * budgets refer back to it. DerivedFromId is the only nullable int key on the class. The
 * constructor marks the budget active and fills both collections with empty lists.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class Budget
    {
        public int Id { get; set; }
        public string TaxId { get; set; }
        public int InstanceId { get; set; }
        public int BudgetStatusId { get; set; }
        public int CurrencyId { get; set; }
        public Nullable<int> DerivedFromId { get; set; }
        public string Name { get; set; }
        public int FiscalYear { get; set; }
        public System.DateTime StartAt { get; set; }
        public System.DateTime EndsAt { get; set; }
        public string Comments { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public virtual ICollection<Budget> Budget2 { get; set; }
        public virtual ICollection<BudgetItem> BudgetItem { get; set; }
        public virtual Budget Budget1 { get; set; }
        public virtual BudgetStatus BudgetStatus { get; set; }
        public virtual Company Company { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual Instance Instance { get; set; }

        public Budget()
        {
            this.Active = "Y";
            // CreatedAt receives the current local date and time when the object is constructed.
            this.CreatedAt = DateTime.Now;
            this.Budget2 = new List<Budget>();
            this.BudgetItem = new List<BudgetItem>();
        }
    }
}
