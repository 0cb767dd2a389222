/*
 * Stores one key/value string pair for a user id and a TaxId, with navigation to the matching
 * Company and SystemUser. All of its fields start null.
 */
namespace JALNETRA.Domain.Entities
{
  public class SystemUserProperty
  {
    public string SystemUserId { get; set; }
    public string TaxId        { get; set; }
    public string PropKey      { get; set; }
    public string PropValue    { get; set; }
    
    
    public virtual Company Company { get; set; }
    public virtual SystemUser SystemUser { get; set; }
  }
}
