using System;

namespace JALNETRA.DataTransfer.SystemType
{
    /// <summary>
    /// System type lookup; CreatedAt is nullable, as on the entity.
    /// </summary>
    public class DTOSystemType
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    }
}
