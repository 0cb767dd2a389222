/*
 * Describes a currency with a decimal Weight and an integer DisplayOrder alongside its title,
 * acronym and activation stamps, as a plain settable property set.
 */
using System;

namespace JALNETRA.DataTransfer.Currency
{
    public class DTOCurrency
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Acronym { get; set; }
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        /// <summary>
        /// Nullable timestamp paired with DisabledBy.
        /// </summary>
        public DateTime? DsabledAt { get; set; }
    }
}
