using System;

namespace JALNETRA.DataTransfer.ResourceType
{
    /// <summary>
    /// Resource type lookup; it has no colours, and DsabledAt keeps the entity's spelling.
    /// </summary>
    public class DTOResourceType
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DsabledAt { get; set; }
    }
}
