/*
 * Link row between one JalnetraScreen and one JalnetraTable, with its own Name, Purpose, Active
 * flag and order.
 */
namespace JALNETRA.Domain.Entities
{
    public class JalnetraScreenTable
    {
        /// <summary>
        /// The class has no Id property; these two Ids are its only identifying values.
        /// </summary>
        public int JalnetraTableId { get; set; }
        public int JalnetraScreenId { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        public int NrOrder { get; set; }
    
        public virtual JalnetraScreen JalnetraScreen { get; set; }
        public virtual JalnetraTable JalnetraTable { get; set; }

        public JalnetraScreenTable()
        {
            this.Active = "Y";
            // Every new link starts at order 0, so links stay tied until one is given a value.
            this.NrOrder = 0;
        }
    }
}
