/*
 * Maps the Area entity onto an area table for Entity Framework 6, giving each property its column
 * name, SQL type, nullability and length. The chained calls only record this in the model EF
 * builds when the configuration is registered, and that model then shapes the SQL EF generates for
 * queries and saves.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Data.SqlTypes;

namespace JALNETRA.Data.Configuration
{
    public class AreaConfiguration : EntityTypeConfiguration<Area>
    {
        /// <summary>
        /// With no argument the table lands in the legacy schema, giving legacy.area.
        /// </summary>
        public AreaConfiguration() : this("legacy") { }

        public AreaConfiguration(string schema)
        {
            this.ToTable(schema + ".area");
            this.HasKey(x => x.Id);

            // Identity means the database assigns Id on insert and EF reads it back after saving,
            // so any value set on a new Area is not sent.
            this.Property(x => x.Id)
                .HasColumnName(@"id")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // ParentId is mapped as a plain nullable column; no relationship is configured for it
            // in this class.
            this.Property(x => x.ParentId)
                .HasColumnName(@"parentId")
                .IsOptional()
                .HasColumnType("int");
            this.Property(x => x.ExternalId)
                .HasColumnName(@"externalId")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            this.Property(x => x.Name)
                .HasColumnName(@"name")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(200);
            this.Property(x => x.Description)
                .HasColumnName(@"description")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(4000);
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
            // CreatedAt is a non-null datetime, so a DateTime left at its default value falls
            // below the column's range and the save fails.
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
            // Precision 15 and scale 5 leave ten digits before the decimal point and five after,
            // so the largest value is 9999999999.99999.
            this.Property(x => x.AverageCostPerHour)
                .HasColumnName(@"averageCostPerHour")
                .IsRequired()
                .HasColumnType("decimal")
                .HasPrecision(15, 5);
        }
    }
}
