using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the company, keyed by its tax id. Users, budgets, participants and user settings point
    /// to it through taxId.
    /// </summary>
    public class CompanyConfiguration : EntityTypeConfiguration<Company>
    {
        public CompanyConfiguration() : this("core") { }

        public CompanyConfiguration(string schema)
        {
            ToTable(schema + ".company");
            HasKey(x => x.TaxId);

            // String key of up to 20 characters, assigned by the application; the taxId foreign
            // keys elsewhere have the same length.
            Property(x => x.TaxId).HasColumnName("taxId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            Property(x => x.Address).HasColumnName("address").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            Property(x => x.Contact).HasColumnName("contact").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            // Plain text, not a foreign key to the int-keyed contract table.
            Property(x => x.ContractId).HasColumnName("contractId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.LogoUrl).HasColumnName("logoUrl").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            Property(x => x.LastAuditBy).HasColumnName("lastAuditBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.LastAuditDate).HasColumnName("lastAuditDate").IsOptional().HasColumnType("datetime");
            Property(x => x.ValidationKey).HasColumnName("validationKey").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
