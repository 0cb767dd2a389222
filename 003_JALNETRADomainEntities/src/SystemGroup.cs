/*
 * Holds a group linked by integer ids to an area, a JalnetraSystem and an instance, with a
 * nullable ParentId for nesting. It also refers to its own type twice: SystemGroup1 is a single
 * SystemGroup, and SystemGroup2 is a collection of them. The constructor sets Active to "Y" and
 * starts Permission, SystemGroup2 and SystemProfile as empty lists. SystemGroup1 and the other
 * references stay null until assigned.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
  public class SystemGroup
  {
    public int      Id          { get; set; }
    public int      AreaId      { get; set; }
    public int      JalnetraSystemId{ get; set; }
    public int      InstanceId  { get; set; }
    public int?     ParentId    { get; set; }
    public string   Name        { get; set; }
    public string   Purpose     { get; set; }
    public string   Active      { get; set; }
    public string   CreatedBy   { get; set; }
    public DateTime CreatedAt   { get; set; }
    public string   DisabledBy  { get; set; }
    public DateTime? DisabledAt { get; set; }


    public virtual ICollection<Permission>         Permission   { get; set; }
    public virtual ICollection<SystemGroup>        SystemGroup2 { get; set; }
    public virtual ICollection<SystemProfile>      SystemProfile{ get; set; }
    public virtual Area Area { get; set; }
    public virtual JalnetraSystem JalnetraSystem { get; set; }
    public virtual Instance Instance { get; set; }
    public virtual SystemGroup SystemGroup1 { get; set; }

    public SystemGroup()
    {
      Active       = "Y";
      Permission   = new List<Permission>();
      SystemGroup2 = new List<SystemGroup>();
      SystemProfile= new List<SystemProfile>();
    }
  }
}
