/*
 * Maps Instance onto the instance table, in the core schema by default. Each instance must have an
 * owner. The owner is a SystemUser, reached through the string OwnerId. Alongside that link it
 * carries a name, an optional purpose, and the active and audit columns. ParentId holds the parent
 * instance without a navigation.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps instances. core.prInstanceTreeView builds their tree from ParentId.
    /// </summary>
    public class InstanceConfiguration : EntityTypeConfiguration<Instance>
    {
        public InstanceConfiguration() : this("core") { }

        public InstanceConfiguration(string schema)
        {
            ToTable(schema + ".instance");
            HasKey(x => x.Id);

            // Identity key, so ParentId values refer to numbers the database has already assigned.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            // A required varchar(100), matching the string key of the SystemUser that the
            // relationship below points at.
            Property(x => x.OwnerId).HasColumnName("ownerId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
            // No navigation exists for the parent, so ParentId is a plain column.
            Property(x => x.ParentId).HasColumnName("parentId").IsOptional().HasColumnType("int");

            // Required, so an instance cannot be saved without an owner. SystemUser.Instance lists
            // the instances each user owns.
            HasRequired(a => a.SystemUser).WithMany(b => b.Instance).HasForeignKey(c => c.OwnerId);
        }
    }
}
