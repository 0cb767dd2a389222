/*
 * Flattens one system entry into a row of a tree listing. The row holds the entity's own fields
 * plus contract, system type and supplier names. It also carries a hierarchized display name, a
 * Level, a Thread value and a flag for group header rows.
 */
using System;

namespace JALNETRA.DataTransfer.SystemEntity
{
    public class DTOSystemEntityTreeView
    {
        public int Id { get; set; }
        public int ContractId { get; set; }
        public string ContractName { get; set; }
        public int SystemTypeId { get; set; }
        public string SystemTypeTitle { get; set; }
        public string SupplierTaxId { get; set; }
        public string SupplierName { get; set; }
        public string ExternalId { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Active { get; set; }
        public string ReasonOfDecom { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        /// <summary>
        /// HierachizedName, Level and Thread are set by whatever builds the listing, since nothing
        /// here derives them from ParentId.
        /// </summary>
        public string HierachizedName { get; set; }
        public Nullable<int> Level { get; set; }
        public Nullable<long> Thread { get; set; }
        public bool IsGroupHeader { get; set; }
        
        public virtual DataTransfer.SystemType.DTOSystemType SystemType { get; set; }
        public virtual DataTransfer.Contract.DTOContract Contract { get; set; }
    }
}
