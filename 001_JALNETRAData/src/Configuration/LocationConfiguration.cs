/*
 * Maps Location to core.location. Each location belongs to one country and has an optional Gmt
 * text, a state, daylight-saving start and end times, an active flag, and who created or disabled
 * it and when. Only the creation pair of audit columns is required; the disabled pair is nullable.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps locations with their time zone and daylight-saving window.
    /// </summary>
    public class LocationConfiguration : EntityTypeConfiguration<Location>
    {
        public LocationConfiguration() : this("core") { }

        public LocationConfiguration(string schema)
        {
            ToTable(schema + ".location");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.CountryId).HasColumnName("countryId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Gmt is text of up to 10 characters, not a number, so code that computes with it must
            // parse it first.
            Property(x => x.Gmt).HasColumnName("gmt").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(10);
            Property(x => x.State).HasColumnName("state").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Both daylight-saving bounds are nullable datetime columns. The mapping does not
            // force them to be set together or in order.
            Property(x => x.DlstStart).HasColumnName("dlstStart").IsOptional().HasColumnType("datetime");
            Property(x => x.DlstEnd).HasColumnName("dlstEnd").IsOptional().HasColumnType("datetime");
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // Each location must reference an existing country, and that country's Location
            // collection lists its locations.
            HasRequired(a => a.Country).WithMany(b => b.Location).HasForeignKey(c => c.CountryId);
        }
    }
}
