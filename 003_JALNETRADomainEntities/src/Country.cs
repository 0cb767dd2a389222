/*
 * Holds a country with an integer Id, a name and an abbreviation, plus its locations. The
 * constructor marks it active with "Y" and starts Location as an empty list, so the list is never
 * null on a fresh instance.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
  public class Country
  {
    public int      Id           { get; set; }
    public string   Name         { get; set; }
    public string   Abbreviation { get; set; }
    public string   Active       { get; set; }
    public string   CreatedBy    { get; set; }
    public DateTime CreatedAt    { get; set; }
    public string   DisabledBy   { get; set; }
    public DateTime? DisabledAt  { get; set; }


    public virtual ICollection<Location> Location { get; set; }

    public Country()
    {
      Active   = "Y";
      Location = new List<Location>();
    }
  }
}
