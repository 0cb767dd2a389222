using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    /// <summary>
    /// Screen of an JalnetraSystem. It links to its tables through JalnetraScreenTable and carries the
    /// per-user filters saved for it.
    /// </summary>
    public class JalnetraScreen
    {
        public int Id { get; set; }
        public int JalnetraSystemId { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        public int NrOrder { get; set; }
    
        public virtual ICollection<JalnetraScreenTable> JalnetraScreenTable { get; set; }
        public virtual ICollection<SystemUserScreenFilter> SystemUserScreenFilter { get; set; }
        public virtual JalnetraSystem JalnetraSystem { get; set; }

        public JalnetraScreen()
        {
            this.Active = "Y";
            this.NrOrder = 0;
            // Both collections start empty and never null, so a screen can be enumerated before
            // anything is loaded.
            this.JalnetraScreenTable = new List<JalnetraScreenTable>();
            this.SystemUserScreenFilter = new List<SystemUserScreenFilter>();
        }
    }
}
