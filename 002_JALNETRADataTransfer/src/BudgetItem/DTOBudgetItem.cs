/*
 * Carries one budget item's fields as a plain property bag with no logic, holding integer keys to
 * its budget, instance, type and area, a string cost center key, and audit stamps.
 */
using System;

namespace JALNETRA.DataTransfer.BudgetItem
{
    public class DTOBudgetItem
    {
        public int Id { get; set; }
        /// <summary>
        /// Nullable, unlike the other integer keys, so an item can be stored without a parent.
        /// </summary>
        public int? ParentId { get; set; }
        public int BudgetId { get; set; }
        public int InstanceId { get; set; }
        public int BudgetItemTypeId { get; set; }
        public string CostCenterId { get; set; }
        public string RequestedBy { get; set; }
        public int InBehalfOfAreaId { get; set; }
        public string Name { get; set; }
        public string Reason { get; set; }
        public string Comments { get; set; }
        public string IsAsset { get; set; }
        public decimal? AnnualDepreciationFactor { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
    }
}
