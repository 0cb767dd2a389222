/*
 * Carries one row of an area tree view: hierarchy fields, contact and system text, audit data and
 * a flag marking group header rows.
 */
using System;

namespace JALNETRA.DataTransfer.Area
{
    public class DTOAreaTreeView
    {
        public string HierachizedName { get; set; }

        /// <summary>
        /// Id, ParentId, Level and Thread are nullable, so a row can leave any of them null.
        /// </summary>
        public int? Id { get; set; }

        public int? ParentId { get; set; }

        public string Name { get; set; }

        public int? Level { get; set; }

        public long? Thread { get; set; }

        public string AreaContact { get; set; }

        public string AreaSystem { get; set; }

        public string Active { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        public string DisabledBy { get; set; }

        public bool IsGroupHeader { get; set; }
    }
}
