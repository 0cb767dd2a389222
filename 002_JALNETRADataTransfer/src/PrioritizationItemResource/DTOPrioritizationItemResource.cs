/*
 * Describes one resource estimated for a prioritization item: its type and id, and an optional
 * supplier, budget item and cost center. It also holds the estimated work, its time unit, an hour
 * figure, the cost, currency and rationale. The name properties at the end carry display text for
 * the ids.
 */
using System;

namespace JALNETRA.DataTransfer.PrioritizationItemResource
{
    public class DTOPrioritizationItemResource
    {

        public int Id { get; set; }
        public int PrioritizationItemId { get; set; }
        public int ResourceTypeId { get; set; }
        public string ResourceId { get; set; }
        public string SupplierTaxId { get; set; }
        public Nullable<int> BudgetItemId { get; set; }
        public string CostCenterId { get; set; }
        public string IsInChargeOfProject { get; set; }
        public Nullable<int> HoursPerDay { get; set; }
        public decimal EstimatedWork { get; set; }
        public int TimeUnitId { get; set; }
        /// <summary>
        /// EstimatedWorkInHour is stored on its own and is not computed from EstimatedWork and
        /// TimeUnitId, so whatever fills this object must keep them consistent.
        /// </summary>
        public decimal EstimatedWorkInHour { get; set; }
        public decimal EstimatedCost { get; set; }
        public int CurrencyId { get; set; }
        public Nullable<System.DateTime> EstimatedCostDate { get; set; }
        public string EstimateRationale { get; set; }

        public string BudgetItemName { get; set; }
        public string CostCenterName { get; set; }
        public string CurrencyName { get; set; }
        public string ResourceTypeName { get; set; }
        public string ResourceName { get; set; }
        public string TimeUnitName { get; set; }
    }
}
