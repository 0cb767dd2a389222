/*
 * Holds one time unit with a title, an acronym, a weight and a display order, plus collections of
 * the step, template, resource and test records that refer to it. Conversions are kept in two
 * separate lists, one for each direction, mirroring TimeUnitConversion's two TimeUnit references,
 * TimeUnit_FromTimeUnitId and TimeUnit_ToTimeUnitId. The constructor marks the unit active with
 * "Y", stamps CreatedAt with local time, and starts every one of the ten collections as an empty
 * list.
 */
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
  public class TimeUnit
  {
    public int      Id             { get; set; }
    public string   Title          { get; set; }
    public string   Description    { get; set; }
    public string   Acronym        { get; set; }
    public decimal  Weight         { get; set; }
    public int      DisplayOrder   { get; set; }
    public string   Active         { get; set; }
    public string   CreatedBy      { get; set; }
    /// <summary>
    /// Unlike TestStatus, CreatedAt here is stamped with DateTime.Now by the constructor, so a new
    /// unit carries its construction time until it is reassigned.
    /// </summary>
    public System.DateTime CreatedAt      { get; set; }
    public string   DisabledBy     { get; set; }
    public System.DateTime? DsabledAt    { get; set; }


    public virtual ICollection<PrioritizationItemResource> PrioritizationItemResource { get; set; }
    public virtual ICollection<ProjectStep> ProjectStep { get; set; }
    public virtual ICollection<ProjectStepBaseline> ProjectStepBaseline { get; set; }
    public virtual ICollection<ProjectStepResource> ProjectStepResource { get; set; }
    public virtual ICollection<ProjectStepTemplate> ProjectStepTemplate { get; set; }
    public virtual ICollection<ProjectTemplateVitalStep> ProjectTemplateVitalStep { get; set; }
    public virtual ICollection<SupportTemplateVitalStep> SupportTemplateVitalStep { get; set; }
    public virtual ICollection<Test> Test { get; set; }
    public virtual ICollection<TimeUnitConversion> TimeUnitConversion_FromTimeUnitId { get; set; }
    public virtual ICollection<TimeUnitConversion> TimeUnitConversion_ToTimeUnitId { get; set; }

    public TimeUnit()
    {
      Active         = "Y";
      CreatedAt      = System.DateTime.Now;
      PrioritizationItemResource = new List<PrioritizationItemResource>();
      ProjectStep    = new List<ProjectStep>();
      ProjectStepBaseline= new List<ProjectStepBaseline>();
      ProjectStepResource= new List<ProjectStepResource>();
      ProjectStepTemplate= new List<ProjectStepTemplate>();
      ProjectTemplateVitalStep = new List<ProjectTemplateVitalStep>();
      SupportTemplateVitalStep = new List<SupportTemplateVitalStep>();
      Test                 = new List<Test>();
      TimeUnitConversion_FromTimeUnitId = new List<TimeUnitConversion>();
      TimeUnitConversion_ToTimeUnitId = new List<TimeUnitConversion>();
    }
  }
}
