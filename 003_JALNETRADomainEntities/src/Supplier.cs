/*
 * Describes one supplier, identified by its string TaxId, with a location, names, address and
 * audit columns. It holds the supplier's resources and contacts, and the constructor marks a new
 * supplier active and starts each collection as an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class Supplier
    {
        public Supplier()
        {
            this.Active = "Y";

            this.PrioritizationItemResource = new List<PrioritizationItemResource>();
            this.ProjectStepResource = new List<ProjectStepResource>();
            this.SupplierContact = new List<SupplierContact>();
        }
        /// <summary>
        /// TaxId is the identifier that the SupplierTaxId properties of Contract and
        /// SupplierContact carry. OriginTaxId is a separate string of the same kind.
        /// </summary>
        public string TaxId { get; set; }
        public int LocationId { get; set; }
        public string OriginTaxId { get; set; }
        public string Name { get; set; }
        public string FantasyName { get; set; }
        public string Address { get; set; }
        public string ZipCode { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual ICollection<PrioritizationItemResource> PrioritizationItemResource { get; set; }
        public virtual ICollection<ProjectStepResource> ProjectStepResource { get; set; }
        public virtual ICollection<SupplierContact> SupplierContact { get; set; }
        public virtual Location Location { get; set; }
    }
}
