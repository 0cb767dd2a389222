/*
 * Maps the PropertyEntity key/value pairs onto a property table, in the "core" schema unless
 * another is passed, with a database-generated integer id as key.
 */
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Configuration
{
    public class PropertyEntityConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<PropertyEntity>
    {
        public PropertyEntityConfiguration()
            : this("core")
        {
        }

        public PropertyEntityConfiguration(string schema)
        {
            ToTable(schema + ".property");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Both key and value are required and non-Unicode; keys may hold up to 900 characters
            // and values up to 7000.
            Property(x => x.PropKey).HasColumnName(@"propKey").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(900);
            Property(x => x.PropValue).HasColumnName(@"propValue").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(7000);
        }
    }
}
