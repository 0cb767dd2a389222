/*
 * Holds one holiday tied to a location by LocationId, with an optional nested DTOLocation that a
 * caller may fill or leave null.
 */
using JALNETRA.DataTransfer.Location;
using System;

namespace JALNETRA.DataTransfer.Holiday
{
    public class DTOHoliday
    {
        public int Id { get; set; }
        public int LocationId { get; set; }
        public string Name { get; set; }
        public DateTime? Date { get; set; }
        public string FlCountry { get; set; }
        public string FixedHoliday { get; set; }
        public virtual DTOLocation Location { get; set; }
    }
}
