/*
 * Pairs a JSON string with a user id, a TaxId and a project id, with navigation to the matching
 * Company, Project and SystemUser. It has no constructor, so JsonValue starts null.
 */
namespace JALNETRA.Domain.Entities
{
  public class SystemUserProjectStepTree
  {
    public string SystemUserId { get; set; }
    public string TaxId        { get; set; }
    public int    ProjectId    { get; set; }
    public string JsonValue    { get; set; }



    public virtual Company Company { get; set; }
    public virtual Project Project { get; set; }
    public virtual SystemUser SystemUser { get; set; }
  }
}
