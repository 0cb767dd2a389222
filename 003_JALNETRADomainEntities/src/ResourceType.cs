/*
 * Defines one resource type with a title, weight, display order and audit columns. It lists the
 * prioritization item resources, project step resources and users of that type. The constructor
 * marks it active and starts every collection as an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ResourceType
    {
        public ResourceType()
        {
            this.Active = "Y";

this.PrioritizationItemResource = new List<PrioritizationItemResource>();
            this.ProjectStepResource = new List<ProjectStepResource>();
            this.SystemUser = new List<SystemUser>();
}
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        /// <summary>
        /// The disabled timestamp is named DsabledAt here, the same as on ProjectCriticity, so
        /// shared code that handles disabling must use this name for this class.
        /// </summary>
        public Nullable<System.DateTime> DsabledAt { get; set; }

        public virtual ICollection<PrioritizationItemResource> PrioritizationItemResource { get; set; }
        public virtual ICollection<ProjectStepResource> ProjectStepResource { get; set; }
        public virtual ICollection<SystemUser> SystemUser { get; set; }
    }
}
