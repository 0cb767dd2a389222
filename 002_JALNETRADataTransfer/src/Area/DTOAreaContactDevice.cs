/*
 * Holds one device of an area contact, linked by AreaContactId and typed by ContactTypeId, with
 * audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.Area
{
    public class DTOAreaContactDevice
    {
        public int Id { get; set; }

        public int AreaContactId { get; set; }

        public int ContactTypeId { get; set; }

        public string Value { get; set; }

        public string Active { get; set; }

        public string CreatedBy { get; set; }

        /// <summary>
        /// This is non-nullable, so it reads DateTime.MinValue when unset, unlike the nullable
        /// DisabledAt.
        /// </summary>
        public DateTime CreatedAt { get; set; }

        public string DisabledBy { get; set; }

        public DateTime? DisabledAt { get; set; }
    }
}
