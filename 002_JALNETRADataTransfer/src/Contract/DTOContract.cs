/*
 * Carries one contract as a flat record: dates, money amounts, status, area and supplier links,
 * early-termination data and audit fields. Beside the foreign-key ids it holds display names, a
 * status color and the nested supplier object, so one instance can feed a view without further
 * lookups. It has no logic, so any agreement between the ids and the names is kept by whoever
 * fills it.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOContract
    {
        public int Id { get; set; }

        public string SupplierTaxId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// StartAt and EndsAt are non-nullable, so an unset value reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime StartAt { get; set; }

        public DateTime EndsAt { get; set; }

        public string Comments { get; set; }

        public DateTime? LastQa { get; set; }

        public string Active { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedAt { get; set; }

        public string DisabledBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        public int? ParentId { get; set; }

        public int ContractStatusId { get; set; }

        public int? OwnedByAreaId { get; set; }

        public int? ManagedByAreaId { get; set; }

        public int? OriginalContractId { get; set; }

        public int? PreviousContractId { get; set; }

        public decimal? Investment { get; set; }

        public decimal? InitialMontlyInstallment { get; set; }

        /// <summary>
        /// Unlike InitialMontlyInstallment, which is decimal?, this is a non-nullable int, so it
        /// holds no fractions and reads 0 when unset.
        /// </summary>
        public int MonthlyInstallment{ get; set; }

        public decimal? Amount { get; set; }

        public int CurrencyId { get; set; }

        public string EarlyTerminatedBy { get; set; }

        public DateTime? EarlyTerminatedAt { get; set; }

        public string EarlyTerminatedReason { get; set; }

        public string EarlyTerminatedApprovalBy { get; set; }

        public DateTime? EarlyTerminatedApprovalAt { get; set; }

        public int ContractTypeId{ get; set; }

        public int IndexerId { get; set; }

        public virtual DataTransfer.Supplier.DTOSupplier Supplier { get; set; }

        public string ContractStatusColor { get; set; }

        public string SupplierName { get; set; }

        public string OwnedAreaName { get; set; }

        public string ManagedAreaName { get; set; }

        public string ContractTypeName { get; set; }

        public string IndexerName { get; set; }

        public string ContractStatusName { get; set; }

        public string[] itemsInstance { get; set; }

        public string[] itemsArea { get; set; }
    }
}
