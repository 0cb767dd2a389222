/*
 * Configures Entity Framework's mapping of supplier contacts to legacy.supplierContact: a
 * generated id, the supplier's tax id, an optional name and job function, an active flag and
 * creation and disable stamps. The required link at the end ties each contact to one supplier
 * through that tax id. The contact's devices refer back to it from supplierContactDevice.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps supplier contacts, laid out like legacy.areaContact.
    /// </summary>
    public class SupplierContactConfiguration : EntityTypeConfiguration<SupplierContact>
    {
        public SupplierContactConfiguration() : this("legacy") { }

        public SupplierContactConfiguration(string schema)
        {
            ToTable(schema + ".supplierContact");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // This is a text foreign key to the supplier's tax id, with the same 20-character
            // width.
            Property(x => x.SupplierTaxId).HasColumnName("supplierTaxId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);
            // Name is optional, so a contact can exist with only its supplier and its devices.
            Property(x => x.Name).HasColumnName("name").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            Property(x => x.JobFunction).HasColumnName("jobFunction").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            HasRequired(a => a.Supplier).WithMany(b => b.SupplierContact).HasForeignKey(c => c.SupplierTaxId);
        }
    }
}
