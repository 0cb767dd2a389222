/*
 * Links a company tax id and a system user id to one prioritization, with a reference to each of
 * the three related objects.
 */
namespace JALNETRA.Domain.Entities
{
    public class Participant
    {
        public string TaxId { get; set; }
        public string SystemUserid { get; set; }
        public int PrioritizationId { get; set; }
    
        public virtual Company Company { get; set; }
        public virtual Prioritization Prioritization { get; set; }
        public virtual SystemUser SystemUser { get; set; }
    }

}
