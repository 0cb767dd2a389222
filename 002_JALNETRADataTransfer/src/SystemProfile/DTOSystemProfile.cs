/*
 * Holds one system profile with its name, purpose, active flag and audit fields.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.DataTransfer.SystemProfile
{
    public class DTOSystemProfile
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        /// <summary>
        /// SystemGroups holds only group ids and defaults to null rather than to an empty sequence.
        /// </summary>
        public IEnumerable<int> SystemGroups { get; set; }
    }
}
