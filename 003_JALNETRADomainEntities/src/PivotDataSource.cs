using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    /// <summary>
    /// Endpoint that feeds pivot views for an JalnetraSystem; Url is the address of that source. Users'
    /// saved pivot filters hang off it.
    /// </summary>
    public class PivotDataSource
    {
        public int Id { get; set; }
        public int JalnetraSystemId { get; set; }
        public string Title { get; set; }
        public string Purpose { get; set; }
        public string Url { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
    
        public virtual ICollection<SystemUserPivotFilter> SystemUserPivotFilter { get; set; }
        public virtual JalnetraSystem JalnetraSystem { get; set; }

        public PivotDataSource()
        {
            // The source counts as enabled while DisabledAt is null; only the creation time is set
            // here.
            this.CreationAt = System.DateTime.Now;
            this.SystemUserPivotFilter = new List<SystemUserPivotFilter>();
        }
    }
}
