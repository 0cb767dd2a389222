/*
 * Holds one entry of the time unit list with a title, description, acronym, a decimal Weight, a
 * DisplayOrder, a string Active flag and creation and disabling audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.TimeUnit
{
    public class DTOTimeUnit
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
        public Nullable<System.DateTime> DsabledAt { get; set; }
    }
}
