/*
 * Lookup of criticality levels used by Test rows, with an Acronym, a decimal Weight, a
 * DisplayOrder, an Active flag and two display colors.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class IssueCriticity
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Acronym { get; set; }
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// The constructor leaves this unset, so it holds DateTime.MinValue until assigned.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }
    
        public virtual ICollection<Test> Test { get; set; }

        public IssueCriticity()
        {
            this.Active = "Y";
            // Both colors start as the string "White".
            this.BgColor = "White";
            this.ChartBgColor = "White";
            this.Test = new List<Test>();
        }
    }
}
