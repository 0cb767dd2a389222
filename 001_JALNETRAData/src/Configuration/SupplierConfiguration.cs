/*
 * Configures Entity Framework's mapping of suppliers to legacy.supplier. Unlike most tables here,
 * the key is a text tax id rather than a generated int, so the caller chooses it and dependent
 * rows carry it as a string foreign key. The row also holds a required location link, an optional
 * origin tax id, names, address data, an active flag and creation and disable stamps.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps suppliers, keyed by tax id. Contracts, contacts and resources refer to them through
    /// supplierTaxId.
    /// </summary>
    public class SupplierConfiguration : EntityTypeConfiguration<Supplier>
    {
        public SupplierConfiguration() : this("legacy") { }

        public SupplierConfiguration(string schema)
        {
            ToTable(schema + ".supplier");
            HasKey(x => x.TaxId);

            // String key assigned by the application; supplierTaxId columns elsewhere are
            // varchar(20) too.
            Property(x => x.TaxId).HasColumnName("taxId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.LocationId).HasColumnName("locationId").IsRequired().HasColumnType("int");
            // OriginTaxId has the same width as the key but is not declared as a relationship, so
            // this mapping does not tie it to any supplier row.
            Property(x => x.OriginTaxId).HasColumnName("originTaxId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            // Name is required; FantasyName, address and zip code may all be null.
            Property(x => x.FantasyName).HasColumnName("fantasyName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            Property(x => x.Address).HasColumnName("address").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            Property(x => x.ZipCode).HasColumnName("zipCode").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // Required: every supplier names one Location, which lists its suppliers through
            // Supplier.
            HasRequired(a => a.Location).WithMany(b => b.Supplier).HasForeignKey(c => c.LocationId);
        }
    }
}
