/*
 * Holds a named profile with a purpose and audit fields. It keeps collections of groups and users,
 * and SystemUser in turn holds a collection of profiles. The constructor marks it active with "Y"
 * and starts both collections empty, so neither is null on a new instance.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
  public class SystemProfile
  {
    public int      Id        { get; set; }
    public string   Name      { get; set; }
    public string   Purpose   { get; set; }
    public string   Active    { get; set; }
    public string   CreatedBy { get; set; }
    public DateTime CreatedAt { get; set; }
    public string   DisabledBy  { get; set; }
    public DateTime? DisabledAt { get; set; }


    public virtual ICollection<SystemGroup> SystemGroup { get; set; }
    public virtual ICollection<SystemUser>   SystemUser_SystemUserId    { get; set; }

    public SystemProfile()
    {
      Active = "Y";
      SystemGroup = new List<SystemGroup>();
      SystemUser_SystemUserId = new List<SystemUser>();
    }
  }
}
