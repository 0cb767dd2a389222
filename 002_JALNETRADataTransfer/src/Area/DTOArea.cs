/*
 * Plain data holder for an area, with its parent link, audit fields and hourly cost.
 */
using System;

namespace JALNETRA.DataTransfer.Area
{
    /// <summary>
    /// An area; ParentId is null for a top-level area.
    /// </summary>
    public class DTOArea
    {
        public int Id { get; set; }

        public int? ParentId { get; set; }

        public string ExternalId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Active is held as a string rather than a bool.
        /// </summary>
        public string Active { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedAt { get; set; }

        public string DisabledBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        /// <summary>
        /// AverageCostPerHour is a non-nullable decimal, so an unset value arrives as 0.
        /// </summary>
        public decimal AverageCostPerHour { get; set; }
    }
}
