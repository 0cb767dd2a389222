/*
 * Holds one system record tied to a contract and a system type by integer ids, with matching
 * Contract and SystemType navigation objects. Nothing here keeps the ids and the objects in step.
 * The constructor marks the record active with "Y" and starts its three child collections as empty
 * lists.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
  public class SystemEntity
  {
    public int      Id            { get; set; }
    public int      ContractId    { get; set; }
    public int      SystemTypeId  { get; set; }
    public string   ExternalId    { get; set; }
    /// <summary>
    /// Nullable, so a record with no parent holds null rather than 0.
    /// </summary>
    public int?     ParentId      { get; set; }
    public string   Name          { get; set; }
    public string   Description   { get; set; }
    public string   Active        { get; set; }
    public string   ReasonOfDecom { get; set; }
    public string   CreatedBy     { get; set; }
    public DateTime CreatedAt     { get; set; }
    public string   DisabledBy    { get; set; }
    public DateTime? DisabledAt   { get; set; }


    public virtual ICollection<AreaXSystem>           AreaXSystem           { get; set; }
    public virtual ICollection<PrioritizationItemSystem> PrioritizationItemSystem { get; set; }
    public virtual ICollection<Project>                  Project               { get; set; }
    public virtual Contract Contract { get; set; }
    public virtual SystemType SystemType { get; set; }

    public SystemEntity()
    {
      Active = "Y";
      AreaXSystem           = new List<AreaXSystem>();
      PrioritizationItemSystem = new List<PrioritizationItemSystem>();
      Project               = new List<Project>();
    }
  }
}
