/*
 * Carries the same columns as SystemEntity, plus the contract name, the system type title,
 * supplier fields and four values for placing the row in a tree. The constructor only starts
 * AreaXSystem as an empty list. Unlike SystemEntity, Active is not defaulted, so it is null on a
 * new instance, and the Contract and SystemType references stay null until assigned.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
  public class SystemEntityTreeView
  {
    public int      Id               { get; set; }
    public int      ContractId       { get; set; }
    public string   ContractName     { get; set; }
    public int      SystemTypeId     { get; set; }
    public string   SystemTypeTitle  { get; set; }
    public string   SupplierTaxId    { get; set; }
    public string   SupplierName     { get; set; }
    public string   ExternalId       { get; set; }
    public int?     ParentId         { get; set; }
    public string   Name             { get; set; }
    public string   Description      { get; set; }
    public string   Active           { get; set; }
    public string   ReasonOfDecom    { get; set; }
    public string   CreatedBy        { get; set; }
    public DateTime CreatedAt        { get; set; }
    public string   DisabledBy       { get; set; }
    public DateTime? DisabledAt      { get; set; }

    public string HierachizedName  { get; set; }
    /// <summary>
    /// Level and Thread are nullable, so a row built without tree data holds null for both.
    /// </summary>
    public int?   Level            { get; set; }
    public long?  Thread           { get; set; }
    /// <summary>
    /// A plain bool the constructor does not set, so it is false unless assigned.
    /// </summary>
    public bool   IsGroupHeader    { get; set; }


    public virtual ICollection<AreaXSystem> AreaXSystem { get; set; }
    public virtual Contract Contract { get; set; }
    public virtual SystemType SystemType { get; set; }

    public SystemEntityTreeView()
    {
      AreaXSystem = new List<AreaXSystem>();
    }
  }
}
