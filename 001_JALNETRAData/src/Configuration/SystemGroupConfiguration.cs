/*
 * Maps SystemGroup to a systemGroup table in a configurable schema that defaults to core. Besides
 * its scalar columns, it wires required links to Area, JalnetraSystem and Instance. It adds an
 * optional self-reference through ParentId, which lets groups nest under other groups. It also
 * links SystemGroup many-to-many with SystemProfile through a join table.
 */
using JALNETRA.Domain.Entities;

using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
  public class SystemGroupConfiguration : EntityTypeConfiguration<SystemGroup>
  {
    public SystemGroupConfiguration()
      : this("core")
    {
    }

    public SystemGroupConfiguration(string schema)
    {
      this.ToTable(schema + ".systemGroup");
      this.HasKey(x => x.Id);
      this.Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(new DatabaseGeneratedOption?(DatabaseGeneratedOption.Identity));
      this.Property(x => x.AreaId).HasColumnName("areaId").IsRequired().HasColumnType("int");
      this.Property(x => x.JalnetraSystemId).HasColumnName("jalnetraSystemId").IsRequired().HasColumnType("int");
      this.Property(x => x.InstanceId).HasColumnName("instanceId").IsRequired().HasColumnType("int");
      // ParentId is nullable so that a group without a parent can exist; it backs the
      // self-reference configured below.
      this.Property(x => x.ParentId).HasColumnName("parentId").IsOptional().HasColumnType("int");
      this.Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(100));
      this.Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(500));
      this.Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(new bool?(false)).HasColumnType("char").HasMaxLength(new int?(1));
      this.Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(100));
      this.Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
      this.Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(100));
      this.Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
      // SystemGroup1 navigates to the parent row, and SystemGroup2 collects the groups whose
      // ParentId equals this group's Id.
      this.HasOptional(a => a.SystemGroup1).WithMany(b => b.SystemGroup2).HasForeignKey(c => c.ParentId);
      this.HasRequired(a => a.Area).WithMany(b => b.SystemGroup).HasForeignKey(c => c.AreaId);
      this.HasRequired(a => a.JalnetraSystem).WithMany(b => b.SystemGroup).HasForeignKey(c => c.JalnetraSystemId);
      this.HasRequired(a => a.Instance).WithMany(b => b.SystemGroup).HasForeignKey(c => c.InstanceId);
      // The join table is always core.profileGroup, whatever schema is passed to the constructor;
      // the left key systemGroupId holds this entity's Id and the right key systemProfileId holds
      // the SystemProfile's Id.
      this.HasMany(t => t.SystemProfile).WithMany(t => t.SystemGroup).Map(m =>
      {
        m.ToTable("profileGroup", "core");
        m.MapLeftKey("systemGroupId");
        m.MapRightKey("systemProfileId");
      });
    }
  }
}
