using System;

namespace JALNETRA.DataTransfer.ResourceAbsence
{
    /// <summary>
    /// A span of time a resource is absent; ResourceId is the string id of the user.
    /// </summary>
    public class DTOResourceAbsence
    {
        public int Id { get; set; }
        public string ResourceId { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public string Note { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    }
}
