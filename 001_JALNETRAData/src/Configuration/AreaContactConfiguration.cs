/*
 * Maps the AreaContact entity onto an areaContact table for Entity Framework 6, giving each
 * property its column name, SQL type, nullability and length. It also ties each contact to exactly
 * one Area through AreaId, with Area.AreaContact as the inverse collection, so both loading an
 * area's contacts and saving a new contact go through that foreign key.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Data.SqlTypes;

namespace JALNETRA.Data.Configuration
{
    public class AreaContactConfiguration : EntityTypeConfiguration<AreaContact>
    {
        public AreaContactConfiguration() : this("legacy") { }

        public AreaContactConfiguration(string schema)
        {
            this.ToTable(schema + ".areaContact");
            this.HasKey(x => x.Id);

            this.Property(x => x.Id)
                .HasColumnName(@"id")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // AreaId is required and not generated, so a new contact needs either AreaId set to an
            // existing area or its Area navigation filled before saving.
            this.Property(x => x.AreaId)
                .HasColumnName(@"areaId")
                .IsRequired()
                .HasColumnType("int");
            // Name and JobFunction are both optional, so a contact row may carry neither.
            this.Property(x => x.Name)
                .HasColumnName(@"name")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(200);
            this.Property(x => x.JobFunction)
                .HasColumnName(@"jobFunction")
                .IsOptional()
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
            // DisabledBy and DisabledAt are nullable and mapped independently; nothing in this
            // mapping forces them to be filled together.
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
            this.HasRequired(a => a.Area)
                .WithMany(b => b.AreaContact)
                .HasForeignKey(c => c.AreaId);

        }
    }
}
