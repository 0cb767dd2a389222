/*
 * Row shape for a tree listing of instances, carrying the instance's own fields plus
 * HierachizedName, Level, Thread and IsGroupHeader; unlike DTOInstance, Id is nullable and
 * ParentId, Level and Thread may all be null.
 */
using System;

namespace JALNETRA.DataTransfer.Instance
{
    public class DTOInstanceTreeView
    {
        public string HierachizedName { get; set; }
        public int? Id { get; set; }
        public int? ParentId { get; set; }
        public string Name { get; set; }
        public int? Level { get; set; }
        public long? Thread { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public string DisabledBy { get; set; }
        public bool IsGroupHeader { get; set; }
        public string OwnerId { get; set; }
    }
}
