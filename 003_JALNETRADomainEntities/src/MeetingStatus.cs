/*
 * Describes a meeting status with a weight, display order, colours and audit fields, and links to
 * the prioritizations that use it. The constructor fills defaults, so a new object starts active
 * and time-stamped.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class MeetingStatus
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }

        public virtual ICollection<Prioritization> Prioritization { get; set; }

        /// <summary>
        /// Active becomes "Y" and CreatedAt takes local time at construction. BgColor is "white"
        /// and ChartBgColor is "White", exactly as written. Prioritization starts as an empty list,
        /// so items can be added to a new object without a null check.
        /// </summary>
        public MeetingStatus()
        {
            Active = "Y";
            CreatedAt = DateTime.Now;
            BgColor = "white";
            ChartBgColor = "White";
            Prioritization = new List<Prioritization>();
        }
    }


}
