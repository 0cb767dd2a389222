/*
 * Holds one user account: a string Id, a TaxId string, an area, names, contact details, a password
 * field with its expiry, and an hourly cost. Navigation properties reach the related Company, Area
 * and ResourceType, plus collections of the user's instances, project work, absences, profiles,
 * and saved filters and settings. The constructor defaults the user to not head of area and
 * active, sets ResourceTypeId to 1, and starts most collections as empty lists.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
  public class SystemUser
	{
	  /// <summary>
	  /// A string key, unlike the integer ids of most entities here. The filter, property and tree
	  /// records refer to a user through a string SystemUserId.
	  /// </summary>
	  public string   Id              { get; set; }
	  public string   TaxId           { get; set; }
	  public int      AreaId          { get; set; }
	  public string   Name            { get; set; }
	  public string   LastName        { get; set; }
	  public string   Pwd             { get; set; }
	  public DateTime PwdExpiresOn    { get; set; }
	  public string   Email           { get; set; }
	  public string   Extension       { get; set; }
	  public string   JobTitle        { get; set; }
	  /// <summary>
	  /// A "Y"/"N" style string flag. The constructor sets "N", so a new user is not head of area
	  /// unless a caller changes it.
	  /// </summary>
	  public string   IsHeadOfArea    { get; set; }
	  public string   CreatedBy       { get; set; }
	  public DateTime CreatedAt       { get; set; }
	  public string   DisabledBy      { get; set; }
	  public DateTime? DisabledAt     { get; set; }
	  public string   Active          { get; set; }    
	  public int?     ResourceTypeId  { get; set; }
	  public string   Acronym         { get; set; }
	  public string   Avatar          { get; set; }

    /// <summary>
    /// A non-nullable decimal with no constructor default, so a user created here starts at a cost
    /// of 0 per hour.
    /// </summary>
    public decimal   CostPerHour    { get; set; }


    public virtual ICollection<Instance>                Instance                          { get; set; }
    public virtual ICollection<Participant>             Participant                       { get; set; }
    public virtual ICollection<PrioritizationItemActionResource> PrioritizationItemActionResource_Resource { get; set; }
    public virtual ICollection<PrioritizationItemResource>       PrioritizationItemResource { get; set; }
    public virtual ICollection<Project>                          Project_ProjectManagerId   { get; set; }
    public virtual ICollection<ProjectStepResource>              ProjectStepResource        { get; set; }
    public virtual ICollection<ProjectStepWork>                 ProjectStepWork_ResourceId { get; set; }
    public virtual ICollection<ResourceAbsence>                 ResourceAbsence_ResourceId { get; set; }
    public virtual ICollection<SystemProfile>                   SystemProfile_SystemProfileId { get; set; }
    public virtual ICollection<SystemUserPivotFilter>           SystemUserPivotFilter      {get;set;}
    public virtual ICollection<SystemUserProjectStepTree>       SystemUserProjectStepTree  {get;set;}
    public virtual ICollection<SystemUserProperty>              SystemUserProperty         {get;set;}
    public virtual ICollection<SystemUserScreenFilter>          SystemUserScreenFilter     { get; set; }
    public virtual Area Area_AreaId { get; set; }
    public virtual Company Company { get; set; }
    public virtual ResourceType ResourceType { get; set; }
    public virtual ICollection<EventStepTemplateResource>        EventStepTemplateResource_ResourceId        { get; set; }
    public virtual ICollection<EventStepTemplateWarnWhenDelayed> EventStepTemplateWarnWhenDelayed_ResourceId { get; set; }
    public SystemUser()
    {
      IsHeadOfArea = "N";
      Active       = "Y";
      // Nullable in its type but given 1 here, so a new user refers to resource type 1 unless
      // reassigned.
      ResourceTypeId = 1;
      Instance = new List<Instance>();
      Participant = new List<Participant>();
      PrioritizationItemActionResource_Resource = new List<PrioritizationItemActionResource>();
      PrioritizationItemResource = new List<PrioritizationItemResource>();
      Project_ProjectManagerId   = new List<Project>();
      ResourceAbsence_ResourceId = new List<ResourceAbsence>();
      // ProjectStepResource and ProjectStepWork_ResourceId get no list in this constructor. Code
      // that reads them on a fresh instance must check for null first.
      SystemUserPivotFilter = new List<SystemUserPivotFilter>();

      SystemUserProjectStepTree = new List<SystemUserProjectStepTree>();
      SystemUserProperty        = new List<SystemUserProperty>();
      SystemUserScreenFilter  = new List<SystemUserScreenFilter>();
      SystemProfile_SystemProfileId = new List<SystemProfile>();
      EventStepTemplateResource_ResourceId = new List<EventStepTemplateResource>();
      EventStepTemplateWarnWhenDelayed_ResourceId = new List<EventStepTemplateWarnWhenDelayed>();
    }
	}
}
