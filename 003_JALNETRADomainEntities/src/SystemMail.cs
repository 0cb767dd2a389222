/*
 * Holds one mail's recipients, subject and body with its creation time. The nullable SendedAt
 * stays null until set.
 */
using System;

namespace JALNETRA.Domain.Entities
{
  public class SystemMail
  {
    public int      IdSystemMail { get; set; }
    public string   Recipients   { get; set; }
    public string   SubjectText  { get; set; }
    public string   Body         { get; set; }
    public DateTime CreatedAt    { get; set; }
    public DateTime? SendedAt    { get; set; }
  }
}
