/*
 * Carries one area row with its own fields, audit columns, and the ParentId, Level, Thread and
 * HierachizedName values. It has no constructor, so strings start as null, CreatedAt starts at
 * DateTime.MinValue and IsGroupHeader starts at false.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class AreaTreeView
    {
        public string HierachizedName { get; set; }
        /// <summary>
        /// Id, ParentId, Level and Thread are all nullable, so a row may hold none of them.
        /// </summary>
        public Nullable<int> Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string Name { get; set; }
        public Nullable<int> Level { get; set; }
        public Nullable<long> Thread { get; set; }
        public string AreaContact { get; set; }
        public string AreaSystem { get; set; }
        public string Active { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string DisabledBy { get; set; }
        public bool IsGroupHeader { get; set; }
    }
}
