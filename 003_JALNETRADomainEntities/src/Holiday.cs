/*
 * Records one holiday for a location, with an optional date and a FixedHoliday flag that defaults
 * to "N".
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class Holiday
    {
        public Holiday()
        {
            this.FixedHoliday = "N";

        }
        public int Id { get; set; }
        public int LocationId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Date is nullable, so a holiday may be stored with no date at all.
        /// </summary>
        public Nullable<System.DateTime> Date { get; set; }
        public string FlCountry { get; set; }
        public string FixedHoliday { get; set; }

        public virtual Location Location { get; set; }
    }
}
