/*
 * Describes a location inside a country, keyed to it by CountryId with an optional nested
 * DTOCountry, and holds Gmt as a string plus a nullable DlstStart and DlstEnd pair.
 */
using JALNETRA.DataTransfer.Country;
using System;

namespace JALNETRA.DataTransfer.Location
{
    public class DTOLocation
    {
        public int Id { get; set; }
        public int CountryId { get; set; }
        public string Name { get; set; }
        public string Gmt { get; set; }
        public string State { get; set; }
        public DateTime? DlstStart { get; set; }
        public DateTime? DlstEnd { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        /// <summary>
        /// Left null unless a caller assigns it, independently of CountryId.
        /// </summary>
        public virtual DTOCountry Country { get; set; }
    }
}
