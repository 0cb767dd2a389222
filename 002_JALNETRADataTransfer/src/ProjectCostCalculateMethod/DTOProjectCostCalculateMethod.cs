/*
 * Describes one project cost calculation method as a lookup entry: title, description, a string
 * Active flag, background and chart colours, and creation and disable audit fields. Unlike similar
 * lookups, it has no weight or display order.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectCostCalculateMethod
{
    public class DTOProjectCostCalculateMethod
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }
    }
}
