using System;

namespace JALNETRA.Domain.Entities
{
    /// <summary>
    /// Metadata row for one column of an JalnetraTable. A new instance starts active with order 0;
    /// DataType, DataLenght and Required stay null until they are set.
    /// </summary>
    public class JalnetraColumn
    {
        public int Id { get; set; }
        public int JalnetraTableId { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        public Nullable<int> DataType { get; set; }
        public Nullable<int> DataLenght { get; set; }
        public string DefaultVal { get; set; }
        public Nullable<int> Required { get; set; }
        public int NrOrder { get; set; }
    
        public virtual JalnetraTable JalnetraTable { get; set; }

        public JalnetraColumn()
        {
            // Active is a "Y" flag string, not a bool, so comparisons have to match this literal.
            this.Active = "Y";
            this.NrOrder = 0;
        }
    }
}
