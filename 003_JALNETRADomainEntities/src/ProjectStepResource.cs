/*
 * Assigns a resource to a project step with its estimated work and cost, linking optionally to a
 * supplier, budget item, cost center and user. Unlike the other step classes, it has no creation
 * or disable stamps.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class ProjectStepResource
    {
        /// <summary>
        /// ResourceTypeId, TimeUnitId and CurrencyId start at 1, so a new assignment refers to Id 1
        /// of each unless changed. IsInChargeOfProject starts as "Y", and HoursPerDay, though
        /// nullable, starts at 0.
        /// </summary>
        public ProjectStepResource()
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

        public int Id { get; set; }

        public int ProjectStepId { get; set; }

        public int ResourceTypeId { get; set; }

        /// <summary>
        /// ResourceId is a string paired with the SystemUser reference, and SupplierTaxId a string
        /// paired with Supplier; the references are not filled here.
        /// </summary>
        public string ResourceId { get; set; }

        public string SupplierTaxId { get; set; }

        public int? BudgetItemId { get; set; }

        public string CostCenterId { get; set; }

        public string IsInChargeOfProject { get; set; }

        public int? HoursPerDay { get; set; }

        public decimal EstimatedWork { get; set; }

        public int TimeUnitId { get; set; }

        public decimal EstimatedWorkInHour { get; set; }

        public decimal EstimatedCost { get; set; }

        public int CurrencyId { get; set; }

        public DateTime? EstimatedCostDate { get; set; }

        /// <summary>
        /// Named EstimateRationale here, not EstimatedCostRationale as in the step classes.
        /// </summary>
        public string EstimateRationale { get; set; }

        public virtual BudgetItem BudgetItem { get; set; }

        public virtual CostCenter CostCenter { get; set; }

        public virtual Currency Currency { get; set; }

        public virtual ProjectStep ProjectStep { get; set; }

        public virtual ResourceType ResourceType { get; set; }

        public virtual Supplier Supplier { get; set; }

        public virtual SystemUser SystemUser { get; set; }

        public virtual TimeUnit TimeUnit { get; set; }
    }
}
