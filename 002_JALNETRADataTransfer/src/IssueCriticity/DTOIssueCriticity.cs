/*
 * Describes one issue criticity level as a lookup entry: title, description, acronym, decimal
 * weight, display order, a string Active flag, background and chart colours, and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.IssueCriticity
{
    public class DTOIssueCriticity
    {
        public  int Id { get; set; }
        public  string Title { get; set; }
        public  string Description { get; set; }
        public  string Acronym { get; set; }
        public  decimal Weight { get; set; }
        public  int DisplayOrder { get; set; }
        public  string Active { get; set; }
        public  string CreatedBy { get; set; }
        public  System.DateTime CreatedAt { get; set; }
        public  string DisabledBy { get; set; }
        public  Nullable<System.DateTime> DisabledAt { get; set; }
        public  string BgColor { get; set; }
        public  string ChartBgColor { get; set; }

    }
}
