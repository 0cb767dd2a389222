/*
 * Defines a test attachment that holds its bytes in FileObject. It also defines three metadata
 * shapes with the same descriptive and audit fields but no byte array: one keyed by TestId, one by
 * PrioritizationItemId, and one with no owner id. TestFile's constructor sets OrderBy to 0 and
 * CreatedAt to local now. The three metadata classes have no constructors, so their OrderBy stays
 * null and their CreatedAt is DateTime's default until set.
 */
using System;

namespace JALNETRA.Domain.Entities
{
  public class TestFile
  {
    public int    TestId      { get; set; }
    /// <summary>
    /// Holds the whole file content as one array; it is null on a new instance until assigned.
    /// </summary>
    public byte[] FileObject  { get; set; }
    public int   Id          { get; set; }
    public string Name        { get; set; }
    public string Description { get; set; }
    public string FileName    { get; set; }
    public string MimeType    { get; set; }
    public int?   OrderBy     { get; set; }
    public string CreatedBy   { get; set; }
    public DateTime CreatedAt      { get; set; }
    public string   DisabledBy     { get; set; }
    public DateTime? DisabledAt    { get; set; }    
    public TestFile()
    {
      // OrderBy is nullable but given 0 here, so a new TestFile has a definite position, while the
      // metadata shapes start with null.
      OrderBy     = 0;
      CreatedAt   = DateTime.Now;
    }
  }
  
  /// <summary>
  /// Metadata of a test file, without the binary content.
  /// </summary>
  public class TestFileWithoutBinary
  {
    public int      Id           { get; set; }
    public int      TestId       { get; set; }
    public string   Name         { get; set; }
    public string   Description  { get; set; }
    public string   FileName     { get; set; }
    public string   MimeType     { get; set; }
    public int?     OrderBy      { get; set; }
    public string   CreatedBy    { get; set; }
    public DateTime CreatedAt    { get; set; }
    public string   DisabledBy   { get; set; }
    public DateTime? DisabledAt  { get; set; }
  }
  
  public class PrioritizationItemFileWithoutBinary
  {
    public int      Id                   { get; set; }
    public int      PrioritizationItemId      { get; set; }
    public string   Name         { get; set; }
    public string   Description  { get; set; }
    public string   FileName     { get; set; }
    public string   MimeType     { get; set; }
    public int?     OrderBy      { get; set; }
    public string   CreatedBy    { get; set; }
    public DateTime CreatedAt    { get; set; }
    public string   DisabledBy   { get; set; }
    public DateTime? DisabledAt  { get; set; }
  }
  
  public class FileWithoutBinary
  {
    public int    Id             { get; set; }
    public string Name           { get; set; }
    public string Description    { get; set; }
    public string FileName       { get; set; }
    public string MimeType       { get; set; }
    public int?    OrderBy       { get; set; }
    public string CreatedBy      { get; set; }
    public DateTime CreatedAt      { get; set; }
    public string   DisabledBy     { get; set; }
    public DateTime? DisabledAt    { get; set; }
  }
}
