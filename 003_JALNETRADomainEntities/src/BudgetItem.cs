/*
 * Models one line of a budget: it belongs to a Budget and an Instance, has a type, a string
 * cost-center key and the area it is requested on behalf of, and can have a parent item.
 * BudgetItem1 is a single item and BudgetItem2 a collection of items of the same class, which
 * gives each line one upward link and many downward ones. Construction fills in the defaults and
 * creates empty lists for the child and resource collections.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class BudgetItem
    {
        public int Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public int BudgetId { get; set; }
        public int InstanceId { get; set; }
        public int BudgetItemTypeId { get; set; }
        public string CostCenterId { get; set; }
        public string RequestedBy { get; set; }
        /// <summary>
        /// Because InBehalfOfAreaId is a non-nullable int, an unset value reads as 0 rather than
        /// null.
        /// </summary>
        public int InBehalfOfAreaId { get; set; }
        public string Name { get; set; }
        public string Reason { get; set; }
        public string Comments { get; set; }
        public string IsAsset { get; set; }
        public Nullable<decimal> AnnualDepreciationFactor { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public virtual ICollection<BudgetItem> BudgetItem2 { get; set; }
        public virtual ICollection<PrioritizationItemResource> PrioritizationItemResource { get; set; }
        public virtual ICollection<ProjectStepResource> ProjectStepResource { get; set; }
        public virtual Area Area { get; set; }
        public virtual Budget Budget { get; set; }
        public virtual BudgetItem BudgetItem1 { get; set; }
        public virtual BudgetItemType BudgetItemType { get; set; }
        public virtual CostCenter CostCenter { get; set; }
        public virtual Instance Instance { get; set; }

        public BudgetItem()
        {
            this.IsAsset = "Y";
            // AnnualDepreciationFactor is nullable, yet new items start at 0.00m rather than null,
            // with IsAsset set to "Y".
            this.AnnualDepreciationFactor = 0.00m;
            this.Active = "Y";
            // CreatedAt receives the current local date and time when the object is constructed.
            this.CreatedAt = DateTime.Now;
            this.BudgetItem2 = new List<BudgetItem>();
            this.PrioritizationItemResource = new List<PrioritizationItemResource>();
            this.ProjectStepResource = new List<ProjectStepResource>();
        }
    }
}
