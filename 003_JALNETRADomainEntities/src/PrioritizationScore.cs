/*
 * Defines a scoring criterion with a title, acronym, weight, display order and audit fields, and
 * gathers the item scores given under it. A new criterion starts active, with CreatedAt set to
 * local time and an empty score list.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class PrioritizationScore
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Acronym { get; set; }
        /// <summary>
        /// Because Weight is a decimal, fractional weights are kept exactly rather than rounded as
        /// binary floating point.
        /// </summary>
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual ICollection<PrioritizationItemScore> PrioritizationItemScore { get; set; }
        public PrioritizationScore()
        {
            Active = "Y";
            CreatedAt = DateTime.Now;
            PrioritizationItemScore = new List<PrioritizationItemScore>();
        }
    }


}
