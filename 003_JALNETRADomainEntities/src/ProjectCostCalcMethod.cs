/*
 * Lookup record naming a cost calculation method, with display colours, an active flag and the
 * projects and steps that point back to it through its two collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectCostCalcMethod
    {
        /// <summary>
        /// Both collections start as empty lists, so callers can add to them at once without a null
        /// check. Active starts as "Y" and both colours start as "White".
        /// </summary>
        public ProjectCostCalcMethod()
        {
            Active = "Y";
            BgColor = "White";
            ChartBgColor = "White";
            Project = new List<Project>();
            ProjectStep = new List<ProjectStep>();
        }

        public int Id { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Active is a text flag, not a bool, so tests must compare strings.
        /// </summary>
        public string Active { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedAt { get; set; }

        public string DisabledBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        public string BgColor { get; set; }

        public string ChartBgColor { get; set; }

        public virtual ICollection<Project> Project { get; set; }

        public virtual ICollection<ProjectStep> ProjectStep { get; set; }
    }
}
