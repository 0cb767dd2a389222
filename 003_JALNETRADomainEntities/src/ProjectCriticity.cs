/*
 * Defines one project criticity with a title, acronym, weight, order, colours and audit columns.
 * It lists the prioritization items, scores and projects that use it. The constructor marks it
 * active, sets both colours to "White" and starts all three collections as empty lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectCriticity
    {
        public ProjectCriticity()
        {
            this.Active = "Y";
            this.BgColor = "White";
            this.ChartBgColor = "White";

            this.PrioritizationItem = new List<PrioritizationItem>();
            this.PrioritizationItemScore = new List<PrioritizationItemScore>();
            this.Project = new List<Project>();
        }
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Acronym { get; set; }
        /// <summary>
        /// Weight is a non-nullable decimal with no constructor default, so it is 0 until assigned.
        /// </summary>
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        /// <summary>
        /// The disabled timestamp here is named DsabledAt, so code that reads DisabledAt on other
        /// entities must use this name for this class.
        /// </summary>
        public Nullable<System.DateTime> DsabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }

        public virtual ICollection<PrioritizationItem> PrioritizationItem { get; set; }
        public virtual ICollection<PrioritizationItemScore> PrioritizationItemScore { get; set; }
        public virtual ICollection<Project> Project { get; set; }
    }
}
