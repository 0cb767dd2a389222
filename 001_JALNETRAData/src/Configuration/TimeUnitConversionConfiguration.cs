/*
 * Maps the TimeUnitConversion entity onto domain.timeUnitConversion for Entity Framework 6. Each
 * row gives a factor, and optionally a formula text, for converting from one time unit to another
 * under one calendar type. The row is identified by those three ids together, and two of them are
 * tied back to TimeUnit through two separate required relationships.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;

namespace JALNETRA.Data.Configuration
{
    using System.Data.Entity;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Linq.Expressions;

    /// <summary>
	/// Represents the entity "TimeUnitConversion"
	/// </summary>
    public class TimeUnitConversionConfiguration : EntityTypeConfiguration<TimeUnitConversion>
    {
        public TimeUnitConversionConfiguration()
            : this("domain")
        {
        }
    
        public TimeUnitConversionConfiguration(string schema)
        {
            this.ToTable(schema + ".timeUnitConversion");
            // The order of the anonymous type sets the composite key order, so Find takes
            // (fromTimeUnitId, toTimeUnitId, calendarTypeId); the same pair of units under two
            // calendar types forms two rows.
            this.HasKey(x => new { x.FromTimeUnitId ,x.ToTimeUnitId ,x.CalendarTypeId  });
            
			// With DatabaseGeneratedOption.None, the caller must set all three key ids before
			// inserting, because the database generates none of them.
			this.Property(x => x.FromTimeUnitId).HasColumnName("fromTimeUnitId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
			this.Property(x => x.ToTimeUnitId).HasColumnName("toTimeUnitId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
			// CalendarTypeId is part of the key, but this class configures no navigation or
			// relationship for it.
			this.Property(x => x.CalendarTypeId).HasColumnName("calendarTypeId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
			// Precision 15 with scale 5 allows ten integer digits and five decimals, such as
			// 0.04167.
			this.Property(x => x.Factor).HasColumnName("factor").IsRequired().HasColumnType("decimal").HasPrecision(15,5);
			this.Property(x => x.Formula).HasColumnName("formula").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(2000);
			this.Property(x => x.Comment).HasColumnName("comment").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(1000);
			this.Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			this.Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
			this.Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			this.Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
            // Both links point at TimeUnit, and each one gets its own inverse collection, so EF
            // keeps the from and to relationships apart instead of merging them into one.
            this.HasRequired(a => a.TimeUnit_FromTimeUnitId).WithMany(b => b.TimeUnitConversion_FromTimeUnitId).HasForeignKey(c => c.FromTimeUnitId);
            this.HasRequired(a => a.TimeUnit_ToTimeUnitId).WithMany(b => b.TimeUnitConversion_ToTimeUnitId).HasForeignKey(c => c.ToTimeUnitId);
        }
    }
}
