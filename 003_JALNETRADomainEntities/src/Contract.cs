/*
 * Holds one supplier contract: its dates, money amounts, status, type, owning and managing areas,
 * early-termination record and audit columns. Single references sit next to the id properties they
 * pair with, such as Supplier with SupplierTaxId and each Area with the id named in its suffix.
 * The constructor marks a new contract active, sets numeric defaults and gives every collection an
 * empty list. These defaults hold only until a caller assigns other values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class Contract
    {
        /// <summary>
        /// Active, MonthlyInstallment and CurrencyId are set here because they are non-nullable or
        /// required, and a bare new Contract() would otherwise leave the ints at 0 and Active at
        /// null.
        /// </summary>
        public Contract()
        {
            this.Active = "Y";
            this.MonthlyInstallment = 12;
            this.CurrencyId = 1;

            this.ContractCrossArea = new List<ContractCrossArea>();
            this.ContractCrossInstance = new List<ContractCrossInstance>();
            this.ContractEvent = new List<ContractEvent>();
            this.SystemEntity = new List<SystemEntity>();
        }
        public int Id { get; set; }
        public string SupplierTaxId { get; set; }
        public string Name { get; set; }
        public System.DateTime StartAt { get; set; }
        public System.DateTime EndsAt { get; set; }
        public string Comments { get; set; }
        public Nullable<System.DateTime> LastQa { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        /// <summary>
        /// ParentId, OriginalContractId and PreviousContractId are nullable ints with no matching
        /// reference property in this class, so a contract may have none, one or all of these
        /// links.
        /// </summary>
        public Nullable<int> ParentId { get; set; }
        public int ContractStatusId { get; set; }
        public Nullable<int> OwnedByAreaId { get; set; }
        public Nullable<int> ManagedByAreaId { get; set; }
        public Nullable<int> OriginalContractId { get; set; }
        public Nullable<int> PreviousContractId { get; set; }
        public Nullable<decimal> Investment { get; set; }
        public Nullable<decimal> InitialMontlyInstallment { get; set; }
        /// <summary>
        /// MonthlyInstallment is an int, while Investment, InitialMontlyInstallment and Amount are
        /// nullable decimals. A contract built with the constructor therefore has 12 here but null
        /// in the three money fields.
        /// </summary>
        public int MonthlyInstallment { get; set; }
        public Nullable<decimal> Amount { get; set; }
        public int CurrencyId { get; set; }
        /// <summary>
        /// The five EarlyTerminated fields are nullable and are not set by the constructor, so a
        /// new contract carries no termination or approval data until a caller fills them in.
        /// </summary>
        public string EarlyTerminatedBy { get; set; }
        public Nullable<System.DateTime> EarlyTerminatedAt { get; set; }
        public string EarlyTerminatedReason { get; set; }
        public string EarlyTerminatedApprovalBy { get; set; }
        public Nullable<System.DateTime> EarlyTerminatedApprovalAt { get; set; }
        public int ContractTypeId { get; set; }

        public virtual ICollection<ContractCrossArea> ContractCrossArea { get; set; }
        public virtual ICollection<ContractCrossInstance> ContractCrossInstance { get; set; }
        public virtual ICollection<ContractEvent> ContractEvent { get; set; }
        public virtual ICollection<SystemEntity> SystemEntity { get; set; }
        /// <summary>
        /// Two references share the Area type, so each one is told apart by its suffix:
        /// Area_ManagedByAreaId goes with ManagedByAreaId, and Area_OwnedByAreaId goes with
        /// OwnedByAreaId.
        /// </summary>
        public virtual Area Area_ManagedByAreaId { get; set; }
        public virtual Area Area_OwnedByAreaId { get; set; }
        public virtual ContractStatus ContractStatus { get; set; }
        public virtual ContractType ContractType { get; set; }
        public virtual Supplier Supplier { get; set; }
    }
}
