/*
 * Defines a project difficulty level with an acronym, weight, display order, colours and audit
 * fields. It lists the prioritization items and projects that use it.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class ProjectDifficulty
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Acronym { get; set; }
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        /// <summary>
        /// DsabledAt is nullable and stays null unless it is set.
        /// </summary>
        public Nullable<System.DateTime> DsabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }

        public virtual ICollection<PrioritizationItem> PrioritizationItem { get; set; }
        public virtual ICollection<Project> Project { get; set; }

        /// <summary>
        /// A new difficulty starts active, with BgColor "white", ChartBgColor "White" and both
        /// collections empty. CreatedAt is not assigned here, so it holds DateTime.MinValue until
        /// set.
        /// </summary>
        public ProjectDifficulty()
        {
            Active = "Y";
            BgColor = "white";
            ChartBgColor = "White";
            PrioritizationItem = new List<PrioritizationItem>();
            Project = new List<Project>();
        }
    }

}
