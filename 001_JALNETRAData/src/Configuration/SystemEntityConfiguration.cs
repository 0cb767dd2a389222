/*
 * Maps SystemEntity to a table named system that defaults to the legacy schema rather than core.
 * It gives the table an identity key, audit columns for creation and disabling, and required links
 * to Contract and SystemType. The constructor's schema argument is prefixed to the table name, so
 * passing another schema moves only this table.
 */
using JALNETRA.Domain.Entities;

using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
  public class SystemEntityConfiguration : EntityTypeConfiguration<SystemEntity>
  {
    public SystemEntityConfiguration()
      : this("legacy")
    {
    }

    public SystemEntityConfiguration(string schema)
    {
      // EF6 splits the dotted string into schema and table name, so the default yields
      // legacy.system.
      this.ToTable(schema + ".system");
      this.HasKey(x => x.Id);
      this.Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(new DatabaseGeneratedOption?(DatabaseGeneratedOption.Identity));
      this.Property(x => x.ContractId).HasColumnName("contractId").IsRequired().HasColumnType("int");
      this.Property(x => x.SystemTypeId).HasColumnName("systemTypeId").IsRequired().HasColumnType("int");
      this.Property(x => x.ExternalId).HasColumnName("externalId").IsOptional().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(100));
      this.Property(x => x.ParentId).HasColumnName("parentId").IsOptional().HasColumnType("int");
      this.Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(200));
      this.Property(x => x.Description).HasColumnName("description").IsRequired().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(4000));
      // Active is stored as one fixed-length non-Unicode character, and because it is required the
      // column is NOT NULL.
      this.Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(new bool?(false)).HasColumnType("char").HasMaxLength(new int?(1));
      this.Property(x => x.ReasonOfDecom).HasColumnName("reasonOfDecom").IsOptional().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(4000));
      this.Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(100));
      this.Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
      // The disabling fields are nullable, unlike the required creation fields above them.
      this.Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(100));
      this.Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
      // Both relationships are required, so ContractId and SystemTypeId must reference existing
      // rows; each principal exposes the reverse collection SystemEntity.
      this.HasRequired(a => a.Contract).WithMany(b => b.SystemEntity).HasForeignKey(c => c.ContractId);
      this.HasRequired(a => a.SystemType).WithMany(b => b.SystemEntity).HasForeignKey(c => c.SystemTypeId);
    }
  }
}
