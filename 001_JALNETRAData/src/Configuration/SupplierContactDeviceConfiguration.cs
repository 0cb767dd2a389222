/*
 * Configures Entity Framework's mapping of contact devices to legacy.supplierContactDevice: a
 * generated id, the owning contact's id, a contact type, the device's value, an active flag and
 * creation and disable stamps. Two required links close the mapping, one to the supplier contact
 * and one to the ContactType that classifies the value, and each lists its devices through
 * SupplierContactDevice.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the phones, e-mails and other devices of a supplier contact, laid out like
    /// legacy.areaContactDevice.
    /// </summary>
    public class SupplierContactDeviceConfiguration : EntityTypeConfiguration<SupplierContactDevice>
    {
        public SupplierContactDeviceConfiguration() : this("legacy") { }

        public SupplierContactDeviceConfiguration(string schema)
        {
            ToTable(schema + ".supplierContactDevice");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.SupplierContactId).HasColumnName("supplierContactId").IsRequired().HasColumnType("int");
            // Required, so every device has a type; the value itself is free text of up to 100
            // characters and is not checked against that type here.
            Property(x => x.ContactTypeId).HasColumnName("contactTypeId").IsRequired().HasColumnType("int");
            Property(x => x.Value).HasColumnName("value").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // Both links are required, so neither id may be null.
            HasRequired(a => a.SupplierContact).WithMany(b => b.SupplierContactDevice).HasForeignKey(c => c.SupplierContactId);
            HasRequired(a => a.ContactType).WithMany(b => b.SupplierContactDevice).HasForeignKey(c => c.ContactTypeId);
        }
    }
}
