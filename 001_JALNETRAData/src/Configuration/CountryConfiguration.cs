/*
 * Maps the Country entity onto the country table, in the core schema unless the second constructor
 * is given another schema. Only scalar columns are configured: an identity key, a name, an
 * optional abbreviation, and the active and audit fields.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps countries, the parents of locations.
    /// </summary>
    public class CountryConfiguration : EntityTypeConfiguration<Country>
    {
        public CountryConfiguration() : this("core") { }

        public CountryConfiguration(string schema)
        {
            ToTable(schema + ".country");
            HasKey(x => x.Id);

            // The database assigns the id, so a new country is saved without one and gets its key
            // back after insert.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Optional, so the column accepts null, and varchar(10) caps the abbreviation at ten
            // characters.
            Property(x => x.Abbreviation).HasColumnName("abbreviation").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(10);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            // DisabledBy and DisabledAt are both nullable, so a row can be saved with neither of
            // them set.
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
