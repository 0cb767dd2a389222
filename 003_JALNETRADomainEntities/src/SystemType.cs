/*
 * Holds a system type's title and description, plus the system records of that type. The
 * constructor only starts that collection empty, so Active is null and the nullable CreatedAt
 * stays unset.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
  public class SystemType
  {
    public int Id { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public string Active { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? CreatedAt { get; set; }
    public string DisabledBy { get; set; }
    public DateTime? DisabledAt { get; set; }
    public virtual ICollection<SystemEntity> SystemEntity { get; set; }

    public SystemType()
    {
      SystemEntity = new List<SystemEntity>();
    }
  }
}
