/*
 * Records one resource estimated for a prioritization item. It holds the resource type and id, an
 * optional supplier, budget item and cost centre, hours per day, and estimated work and cost with
 * their time unit and currency. The constructor sets the ids and amounts to fixed starting values.
 */
using System;

namespace JALNETRA.Domain.Entities
{

    public class PrioritizationItemResource
    {
        public int Id { get; set; }
        public int PrioritizationItemId { get; set; }
        public int ResourceTypeId { get; set; }
        public string ResourceId { get; set; }
        public string SupplierTaxId { get; set; }
        /// <summary>
        /// BudgetItemId and HoursPerDay are nullable, but the constructor sets HoursPerDay to 0, so
        /// it is null only if set that way.
        /// </summary>
        public Nullable<int> BudgetItemId { get; set; }
        public string CostCenterId { get; set; }
        public string IsInChargeOfProject { get; set; }
        public Nullable<int> HoursPerDay { get; set; }
        public decimal EstimatedWork { get; set; }
        public int TimeUnitId { get; set; }
        /// <summary>
        /// EstimatedWorkInHour is stored on its own; this class does not compute it from
        /// EstimatedWork or TimeUnitId, so any code changing one sets the other itself.
        /// </summary>
        public decimal EstimatedWorkInHour { get; set; }
        public decimal EstimatedCost { get; set; }
        public int CurrencyId { get; set; }
        public Nullable<System.DateTime> EstimatedCostDate { get; set; }
        public string EstimateRationale { get; set; }

        public virtual BudgetItem BudgetItem { get; set; }
        public virtual CostCenter CostCenter { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual PrioritizationItem PrioritizationItem { get; set; }
        public virtual ResourceType ResourceType { get; set; }
        public virtual Supplier Supplier { get; set; }
        public virtual SystemUser SystemUser { get; set; }
        public virtual TimeUnit TimeUnit { get; set; }

        /// <summary>
        /// ResourceTypeId, TimeUnitId and CurrencyId all start at 1, and IsInChargeOfProject starts
        /// as "Y". HoursPerDay, EstimatedWork, EstimatedWorkInHour and EstimatedCost start at 0.
        /// EstimatedCostDate stays null.
        /// </summary>
        public PrioritizationItemResource()
        {
            ResourceTypeId = 1;
            IsInChargeOfProject = "Y";
            HoursPerDay = 0;
            EstimatedWork = 0;
            TimeUnitId = 1;
            EstimatedWorkInHour = 0;
            EstimatedCost = 0;
            CurrencyId = 1;
        }
    }

}
