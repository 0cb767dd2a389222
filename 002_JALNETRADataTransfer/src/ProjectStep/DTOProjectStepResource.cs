/*
 * Assigns one resource to a project step and carries its estimate: work in its own time unit and
 * in hours, and cost in a currency with a date and a rationale. Keys are paired with display names
 * further down.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStep
{
    public class DTOProjectStepResource
    {
        #region Property

        public int Id { get; set; }

        public int ProjectStepId { get; set; }

        public int ResourceTypeId { get; set; }

        /// <summary>
        /// String, unlike the int keys around it.
        /// </summary>
        public string ResourceId { get; set; }

        public string SupplierTaxId { get; set; }

        public Nullable<int> BudgetItemId { get; set; }

        public string CostCenterId { get; set; }

        public string IsInChargeOfProject { get; set; }

        public Nullable<int> HoursPerDay { get; set; }

        public decimal EstimatedWork { get; set; }

        public int TimeUnitId { get; set; }

        /// <summary>
        /// EstimatedWork is in the unit given by TimeUnitId, and this field holds the hour figure;
        /// nothing here converts between the two.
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

        #endregion
    }
}
