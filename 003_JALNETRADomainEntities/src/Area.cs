/*
 * Holds one area record: scalar columns, a nullable ParentId, a per-hour cost figure and eleven
 * collections of related entities. The constructor sets Active to "Y" and AverageCostPerHour to
 * 0.00m, and gives every collection an empty List, so callers can add related items at once
 * without a null check. CreatedAt is not set here and stays at DateTime.MinValue until assigned.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class Area
    {
        public int Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public decimal AverageCostPerHour { get; set; }
        public virtual ICollection<AreaContact> AreaContact { get; set; }
        public virtual ICollection<AreaXSystem> AreaXSystem { get; set; }
        public virtual ICollection<BudgetItem> BudgetItem { get; set; }
        /// <summary>
        /// Two Contract collections sit side by side, one for each foreign-key role named in its
        /// suffix. Nothing in this class places a contract from one collection into the other.
        /// </summary>
        public virtual ICollection<Contract> Contract_ManagedByAreaId { get; set; }
        public virtual ICollection<Contract> Contract_OwnedByAreaId { get; set; }
        public virtual ICollection<ContractCrossArea> ContractCrossArea { get; set; }
        public virtual ICollection<Prioritization> Prioritization { get; set; }
        public virtual ICollection<PrioritizationItemCrossArea> PrioritizationItemCrossArea { get; set; }
        public virtual ICollection<Project> Project { get; set; }
        public virtual ICollection<SystemGroup> SystemGroup { get; set; }
        public virtual ICollection<SystemUser> SystemUser_AreaId { get; set; }

        public Area()
        {
            this.Active = "Y";
            // The m suffix makes this a decimal literal with scale 2, so the value prints as 0.00
            // rather than 0.
            this.AverageCostPerHour = 0.00m;
            this.AreaContact = new List<AreaContact>();
            this.AreaXSystem = new List<AreaXSystem>();
            this.BudgetItem = new List<BudgetItem>();
            this.Contract_ManagedByAreaId = new List<Contract>();
            this.Contract_OwnedByAreaId = new List<Contract>();
            this.ContractCrossArea = new List<ContractCrossArea>();
            this.Prioritization = new List<Prioritization>();
            this.PrioritizationItemCrossArea = new List<PrioritizationItemCrossArea>();
            this.Project = new List<Project>();
            this.SystemGroup = new List<SystemGroup>();
            this.SystemUser_AreaId = new List<SystemUser>();
        }
    }
}
