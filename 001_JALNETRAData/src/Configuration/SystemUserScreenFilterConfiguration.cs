/*
 * Maps SystemUserScreenFilter rows, each tied to a system user, a company and a screen, to the
 * systemUserScreenFilter table. The schema comes from the constructor and defaults to "core". The
 * columns are non-Unicode varchar, and the id is an identity key. Each row must reference an
 * existing company, screen and system user through TaxId, JalnetraScreenId and SystemUserId.
 */
namespace JALNETRA.Data.Configuration
{
    using JALNETRA.Domain.Entities;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;
    public class SystemUserScreenFilterConfiguration : EntityTypeConfiguration<SystemUserScreenFilter>
    {
        public SystemUserScreenFilterConfiguration() : this("core") { }

        public SystemUserScreenFilterConfiguration(string schema)
        {
            ToTable($"{schema}.systemUserScreenFilter");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.JalnetraScreenId).HasColumnName(@"jalnetraScreenId").HasColumnType("int").IsRequired();
            // These two keys use the same lengths, 100 and 20, as in the other mappings in this
            // folder.
            Property(x => x.SystemUserId).HasColumnName(@"systemUserId").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(100);
            Property(x => x.TaxId).HasColumnName(@"taxId").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(20);
            Property(x => x.Name).HasColumnName(@"name").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(100);
            // Description is the only optional column, so it is the only one that can be null.
            Property(x => x.Description).HasColumnName(@"description").HasColumnType("varchar").IsOptional().IsUnicode(false).HasMaxLength(2000);
            Property(x => x.JsonValue).HasColumnName(@"jsonValue").HasColumnType("varchar").IsRequired().IsUnicode(false);
            Property(x => x.C3RenderOption).HasColumnName(@"c3RenderOption").HasColumnType("varchar").IsRequired().IsUnicode(false);

            // Foreign keys
            HasRequired(a => a.Company).WithMany(b => b.SystemUserScreenFilter).HasForeignKey(c => c.TaxId);
            // Because these relationships are required, a filter cannot be saved without a valid
            // screen id, and each screen exposes its filters through its SystemUserScreenFilter
            // collection.
            HasRequired(a => a.JalnetraScreen).WithMany(b => b.SystemUserScreenFilter).HasForeignKey(c => c.JalnetraScreenId);
            HasRequired(a => a.SystemUser).WithMany(b => b.SystemUserScreenFilter).HasForeignKey(c => c.SystemUserId);
        }
    }
}
