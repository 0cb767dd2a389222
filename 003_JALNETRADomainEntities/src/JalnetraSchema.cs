using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    /// <summary>
    /// Metadata schema that groups JalnetraTable rows. It starts active, with order 0 and an empty
    /// table list.
    /// </summary>
    public class JalnetraSchema
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        public int NrOrder { get; set; }
    
        public virtual ICollection<JalnetraTable> JalnetraTable { get; set; }

        public JalnetraSchema()
        {
            this.Active = "Y";
            this.NrOrder = 0;
            // The collection is created up front so that callers can add tables without a null
            // check.
            this.JalnetraTable = new List<JalnetraTable>();
        }
    }
}
