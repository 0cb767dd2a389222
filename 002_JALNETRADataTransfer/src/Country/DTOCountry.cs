/*
 * Holds a country's name, abbreviation and activation state with audit stamps; DTOLocation refers
 * to it through CountryId and its Country property.
 */
using System;

namespace JALNETRA.DataTransfer.Country
{
    public class DTOCountry
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
    }
}
