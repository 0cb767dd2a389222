/*
 * Holds a named filter for one user and one JalnetraScreen, keyed by a string user id and a TaxId,
 * with its state kept as JSON text. Like the pivot filter, its constructor defaults C3RenderOption
 * to Const.MULTISELECT_VALUE, so that value applies unless a caller overrides it.
 */
using JALNETRA.Common;

namespace JALNETRA.Domain.Entities
{
  public class SystemUserScreenFilter
  {
    public int    Id             { get; set; }
    public int    JalnetraScreenId   { get; set; }
    public string SystemUserId   { get; set; }
    public string TaxId          { get; set; }
    public string Name           { get; set; }
    public string Description    { get; set; }
    public string JsonValue      { get; set; }
    public string C3RenderOption { get; set; }


    
    public virtual Company Company { get; set; }
    public virtual JalnetraScreen JalnetraScreen { get; set; }
    public virtual SystemUser SystemUser { get; set; }

    public SystemUserScreenFilter()
    {
      C3RenderOption = Const.MULTISELECT_VALUE;
    }
  }
}
