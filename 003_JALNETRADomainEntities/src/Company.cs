/*
 * Holds one company record: plain settable values keyed by a TaxId string, plus collections of
 * related budgets, participants, users and per-user filters, properties and project step trees.
 * The constructor is its only logic. It marks a new instance active with "Y" and gives every
 * collection an empty list, so callers can add to them or enumerate them straight away without a
 * null check. Nothing here checks the flag's values or links related objects back to this company.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
  public class Company
  {
    public string   TaxId       { get; set; }
    public string   Name        { get; set; }
    public string   Address     { get; set; }
    public string   Contact     { get; set; }
    public string   ContractId  { get; set; }
    public string   LogoUrl     { get; set; }
    public string   LastAuditBy { get; set; }
    /// <summary>
    /// Nullable, so a company that has never been audited carries no date rather than DateTime's
    /// default.
    /// </summary>
    public DateTime? LastAuditDate { get; set; }
    public string   ValidationKey { get; set; }
    public string   Active      { get; set; }
    public string   CreatedBy   { get; set; }
    public DateTime CreatedAt   { get; set; }
    public string   DisabledBy  { get; set; }
    public DateTime? DisabledAt { get; set; }


    public virtual ICollection<Budget>                  Budget                { get; set; }
    public virtual ICollection<Participant>             Participant           { get; set; }
    public virtual ICollection<SystemUser>                SystemUser              { get; set; }
    public virtual ICollection<SystemUserPivotFilter>     SystemUserPivotFilter   { get; set; }
    public virtual ICollection<SystemUserProperty>        SystemUserProperty      { get; set; }
    public virtual ICollection<SystemUserScreenFilter>    SystemUserScreenFilter  { get; set; }
    public virtual ICollection<SystemUserProjectStepTree> SystemUserProjectStepTree { get; set; }

    public Company()
    {
      // A string flag, not a bool. New instances start as "Y", and any other value is left to
      // callers to assign.
      Active = "Y";
      Budget                = new List<Budget>();
      Participant           = new List<Participant>();
      SystemUser              = new List<SystemUser>();
      SystemUserPivotFilter   = new List<SystemUserPivotFilter>();
      SystemUserProperty      = new List<SystemUserProperty>();
      SystemUserScreenFilter  = new List<SystemUserScreenFilter>();
      SystemUserProjectStepTree = new List<SystemUserProjectStepTree>();
    }
  }
}
