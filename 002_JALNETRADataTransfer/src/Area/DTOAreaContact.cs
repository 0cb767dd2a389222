/*
 * Carries one contact person of an area as a flat property bag with audit fields; it has no logic
 * of its own.
 */
using System;

namespace JALNETRA.DataTransfer.Area
{
    public class DTOAreaContact
    {
        public int Id { get; set; }

        public int AreaId { get; set; }

        public string Name { get; set; }

        public string JobFunction { get; set; }

        public string Active { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedAt { get; set; }

        public string DisabledBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        /// <summary>
        /// Devices are held here as one string, not as a list of DTOAreaContactDevice objects.
        /// </summary>
        public string AreaContactDevices { get; set; }
    }
}
