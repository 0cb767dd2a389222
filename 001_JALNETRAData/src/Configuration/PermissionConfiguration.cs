/*
 * Maps Permission rows in core.permission. Each row grants one feature to one system group and
 * carries an active flag and creation and disable audit columns. Neither key part is generated:
 * the caller sets both, and both must match existing rows.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the features granted to a system group. The feature and group ids form the key.
    /// </summary>
    public class PermissionConfiguration : EntityTypeConfiguration<Permission>
    {
        public PermissionConfiguration() : this("core") { }

        public PermissionConfiguration(string schema)
        {
            ToTable(schema + ".permission");
            // A second grant of the same feature to the same group conflicts with the first. The
            // single row for each pair therefore holds that grant's Active state.
            HasKey(x => new { x.FeatureId, x.SystemGroupId });

            // Same varchar(300) as the feature key.
            Property(x => x.FeatureId).HasColumnName("featureId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(300).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.SystemGroupId).HasColumnName("systemGroupId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // Both links are required. The feature and the group each list their grants through a
            // Permission collection.
            HasRequired(a => a.Feature).WithMany(b => b.Permission).HasForeignKey(c => c.FeatureId);
            HasRequired(a => a.SystemGroup).WithMany(b => b.Permission).HasForeignKey(c => c.SystemGroupId);
        }
    }
}
