/*
 * Maps SystemUserProperty to the systemUserProperty table, storing one string value per system
 * user, company and key. The schema defaults to "core", and each row has required links to its
 * company and system user.
 */
namespace JALNETRA.Data.Configuration
{
    using JALNETRA.Domain.Entities;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;
    public class SystemUserPropertyConfiguration : EntityTypeConfiguration<SystemUserProperty>
    {
        public SystemUserPropertyConfiguration() : this("core") { }

        public SystemUserPropertyConfiguration(string schema)
        {
            ToTable($"{schema}.systemUserProperty");
            // The application supplies all three key parts, since none is generated. Saving a
            // second row with the same user, tax id and key fails, and Find expects key values in
            // this order.
            HasKey(x => new { x.SystemUserId, x.TaxId, x.PropKey });

            Property(x => x.SystemUserId).HasColumnName(@"systemUserId").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(100).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.TaxId).HasColumnName(@"taxId").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(20).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.PropKey).HasColumnName(@"propKey").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(700).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.PropValue).HasColumnName(@"propValue").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(7000);

            // Foreign keys
            HasRequired(a => a.Company).WithMany(b => b.SystemUserProperty).HasForeignKey(c => c.TaxId);
            HasRequired(a => a.SystemUser).WithMany(b => b.SystemUserProperty).HasForeignKey(c => c.SystemUserId);
        }
    }
}
