/*
 * Holds one test status with a title, an acronym, a numeric weight, a display order and two colour
 * names, plus the tests in that status. The constructor marks it active with "Y", sets both
 * colours to "White" and starts Test as an empty list, so a new status is never null in these
 * fields.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
  public class TestStatus
  {
    public int      Id             { get; set; }
    public string   Title          { get; set; }
    public string   Description    { get; set; }
    public string   Acronym        { get; set; }
    public decimal  Weight         { get; set; }
    public int      DisplayOrder   { get; set; }
    public string   Active         { get; set; }
    public string   CreatedBy      { get; set; }
    public DateTime CreatedAt      { get; set; }
    public string   DisabledBy     { get; set; }
    public DateTime? DisabledAt    { get; set; }
    public string BgColor { get; set; }
    public string ChartBgColor { get; set; }


    public virtual ICollection<Test> Test { get; set; }

    public TestStatus()
    {
      Active         = "Y";
      BgColor        = "White";
      ChartBgColor   = "White";
      Test           = new List<Test>();
    }
  }
}
