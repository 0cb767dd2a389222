/*
 * Holds a named filter for one user and one pivot data source, keyed by a string user id and a
 * TaxId, with its state kept as JSON text. The constructor defaults C3RenderOption to the shared
 * Const.MULTISELECT_VALUE, the same default that screen filters use.
 */
using JALNETRA.Common;

namespace JALNETRA.Domain.Entities
{
  public class SystemUserPivotFilter
  {
    public int    Id               { get; set; }
    public int    PivotDatasourceId{ get; set; }
    public string SystemUserId     { get; set; }
    public string TaxId            { get; set; }
    public string Name             { get; set; }
    public string Description      { get; set; }
    public string C3RenderOption   { get; set; }
    public string JsonValue        { get; set; }


    public virtual Company Company { get; set; }
    public virtual PivotDataSource PivotDataSource { get; set; }
    public virtual SystemUser SystemUser { get; set; }

    public SystemUserPivotFilter()
    {
      C3RenderOption = Const.MULTISELECT_VALUE;
    }
  }
}
