/*
 * Holds one entry of the test status list with a title, description, acronym, decimal Weight,
 * DisplayOrder, string Active flag, audit fields, and BgColor and ChartBgColor for display.
 */
using System;

namespace JALNETRA.DataTransfer.TestStatus
{
    public class DTOTestStatus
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
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }
    }
}
