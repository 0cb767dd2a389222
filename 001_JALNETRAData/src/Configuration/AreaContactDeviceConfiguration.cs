/*
 * Maps the AreaContactDevice entity onto an areaContactDevice table for Entity Framework 6,
 * setting each column's name, type, nullability and length. Each device row hangs under one
 * AreaContact and one ContactType through two required foreign keys, and both parents expose these
 * rows as their AreaContactDevice collections, so a device is reachable from either side.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Data.SqlTypes;

namespace JALNETRA.Data.Configuration
{
    public class AreaContactDeviceConfiguration : EntityTypeConfiguration<AreaContactDevice>
    {
        public AreaContactDeviceConfiguration() : this("legacy") { }

        public AreaContactDeviceConfiguration(string schema)
        {
            this.ToTable(schema + ".areaContactDevice");
            this.HasKey(x => x.Id);

            this.Property(x => x.Id)
                .HasColumnName(@"id")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // AreaContactId and ContactTypeId are non-null ints; the relationships configured at
            // the end make them the keys that must match an existing contact and contact type.
            this.Property(x => x.AreaContactId)
                .HasColumnName(@"areaContactId")
                .IsRequired()
                .HasColumnType("int");
            this.Property(x => x.ContactTypeId)
                .HasColumnName(@"contactTypeId")
                .IsRequired()
                .HasColumnType("int");
            // Value is stored as non-Unicode text of up to 100 characters, whatever contact type
            // the row has.
            this.Property(x => x.Value)
                .HasColumnName(@"value")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            this.Property(x => x.Active)
                .HasColumnName(@"active")
                .IsRequired()
                .IsFixedLength()
                .IsUnicode(false)
                .HasColumnType("char")
                .HasMaxLength(1);
            this.Property(x => x.CreatedBy)
                .HasColumnName(@"createdBy")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            this.Property(x => x.CreatedAt)
                .HasColumnName(@"createdAt")
                .IsRequired()
                .HasColumnType("datetime");
            this.Property(x => x.DisabledBy)
                .HasColumnName(@"disabledBy")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            this.Property(x => x.DisabledAt)
                .HasColumnName(@"disabledAt")
                .IsOptional()
                .HasColumnType("datetime");
            // Foreign keys
            this.HasRequired(a => a.AreaContact)
                .WithMany(b => b.AreaContactDevice)
                .HasForeignKey(c => c.AreaContactId);

            // This second required link, over the non-nullable ContactTypeId, gives every device
            // exactly one contact type; EF joins on ContactTypeId when the ContactType navigation
            // is loaded.
            this.HasRequired(a => a.ContactType)
                .WithMany(b => b.AreaContactDevice)
                .HasForeignKey(c => c.ContactTypeId);
        }
    }
}
