using System;

namespace JALNETRA.Domain.Entities
{
  /// <summary>
  /// Conversion between two time units under a calendar type; the three ids identify it. Value in
  /// To units equals value in From units times Factor, so hours to days at 0.125 turns 16 into 2.
  /// </summary>
  public class TimeUnitConversion
  {
    public int    FromTimeUnitId { get; set; }
    public int    ToTimeUnitId   { get; set; }
    public int    CalendarTypeId { get; set; }
    public decimal Factor         { get; set; }
    public string Formula        { get; set; }
    public string Comment        { get; set; }
    public string CreatedBy      { get; set; }
    public DateTime CreatedAt      { get; set; }
    public string   DisabledBy     { get; set; }
    public DateTime? DisabledAt    { get; set; }

    public virtual TimeUnit TimeUnit_FromTimeUnitId { get; set; }
    public virtual TimeUnit TimeUnit_ToTimeUnitId { get; set; }

    /// <summary>
    /// CreatedAt is set to the current local date and time when the object is constructed.
    /// </summary>
    public TimeUnitConversion()
    {
      CreatedAt = DateTime.Now;
    }
  }
}
