/*
 * Defines a test record that ties a release and a project step to an issue status, a criticity, a
 * time unit and a test status. It also defines a small TestableContent shape with parent, project,
 * release and step status ids. Test's constructor sets working defaults: FixingOrder 0, no email
 * when fixed, CreatedAt at local construction time, zero estimated work, time unit id 1 and test
 * status id 2. It also starts its three collections empty.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
  /// <summary>
  /// Document in tests
  /// </summary>
  public class Test
  {
    public int     Id             { get; set; }  
    public int     ReleaseId      { get; set; }
    public int     ProjectStepId  { get; set; }
    public int     IssueStatusId  { get; set; }
    public int     IssueCriticityId { get; set; }    
    public int     FixingOrder    { get; set; }
    public string  Location       { get; set; }
    public string  Error          { get; set; }
    public string  Answer         { get; set; }
    public string  ScreenShot     { get; set; }
    public string  SendEmailWhenFixed { get; set; }
    public string  CreatedBy      { get; set; }
    public DateTime CreatedAt      { get; set; }
    public string  FixedBy        { get; set; }
    public DateTime? FixedAt      { get; set; }
    public string  DisabledBy     { get; set; }
    public DateTime? DisabledAt   { get; set; }
    /// <summary>
    /// EstimatedWork, TimeUnitId and EstimatedWorkInHour are independent settable values, and
    /// nothing in this class derives one from another. A caller that changes one must update the
    /// others.
    /// </summary>
    public decimal EstimatedWork            { get; set; }
    public int     TimeUnitId               { get; set; }
    public decimal EstimatedWorkInHour      { get; set; }
    public int     TestStatusId             { get; set; }
    public decimal PctCompleted             { get; set; }
    
    public virtual ICollection<ClosedTestFile> ClosedTestFile { get; set; }
    public virtual ICollection<ProjectStepWork> ProjectStepWork { get; set; }
    public virtual ICollection<TestFile> TestFile { get; set; }
    public virtual IssueCriticity IssueCriticity { get; set; }
    public virtual ProjectStatus ProjectStatus { get; set; }
    public virtual ProjectStep ProjectStep { get; set; }
    public virtual Release Release { get; set; }
    public virtual TestStatus TestStatus { get; set; }
    public virtual TimeUnit TimeUnit { get; set; }

    public Test()
    {
      FixingOrder        = 0;
      SendEmailWhenFixed = "N";
      // Local time taken at construction; any later assignment replaces it.
      CreatedAt          = DateTime.Now;
      EstimatedWork       = 0;
      TimeUnitId          = 1;
      EstimatedWorkInHour = 0;
      TestStatusId        = 2;
      ClosedTestFile = new List<ClosedTestFile>();
      ProjectStepWork = new List<ProjectStepWork>();
      TestFile    = new List<TestFile>();
    }
  }
  
  /// <summary>
  /// Testable Content - To allow select parent
  /// </summary>
  public class TestableContent
  {
    public int    Id        { get; set; }
    /// <summary>
    /// An int rather than int?, so an unset parent reads as 0.
    /// </summary>
    public int    ParentId  { get; set; }
    public int    ProjectId { get; set; }
    public int    ReleaseId { get; set; }
    public int    ProjectStepStatusId { get; set; }
    public string Name      { get; set; }
  }
}
