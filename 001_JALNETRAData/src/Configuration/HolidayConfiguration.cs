/*
 * Maps Holiday onto the holiday table, in the core schema by default. Each holiday must belong to
 * one Location through a required foreign key, and it carries a name, an optional date and two
 * single-character flags.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the holidays of a location.
    /// </summary>
    public class HolidayConfiguration : EntityTypeConfiguration<Holiday>
    {
        public HolidayConfiguration() : this("core") { }

        public HolidayConfiguration(string schema)
        {
            ToTable(schema + ".holiday");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // A required int that backs the Location relationship at the end of this constructor.
            Property(x => x.LocationId).HasColumnName("locationId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            // Date is nullable and stored as the SQL date type, without a time part.
            Property(x => x.Date).HasColumnName("date").IsOptional().HasColumnType("date");
            // Y/N flags: national holiday and fixed date.
            Property(x => x.FlCountry).HasColumnName("flCountry").IsOptional().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // Unlike flCountry, fixedHoliday is required, so every row must carry one character
            // for it.
            Property(x => x.FixedHoliday).HasColumnName("fixedHoliday").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);

            // Location.Holiday collects the holidays of each location.
            HasRequired(a => a.Location).WithMany(b => b.Holiday).HasForeignKey(c => c.LocationId);
        }
    }
}
