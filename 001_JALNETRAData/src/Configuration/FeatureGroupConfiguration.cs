/*
 * Maps FeatureGroup onto the featureGroup table, in the core schema by default. Only three columns
 * are configured: a database-generated key and a required name and description. No relationships
 * are declared.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps feature groups, shaped like core.featureType.
    /// </summary>
    public class FeatureGroupConfiguration : EntityTypeConfiguration<FeatureGroup>
    {
        public FeatureGroupConfiguration() : this("core") { }

        public FeatureGroupConfiguration(string schema)
        {
            ToTable(schema + ".featureGroup");
            HasKey(x => x.Id);

            // The database assigns the id on insert. Name and description are required and cannot
            // be saved as null.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Description).HasColumnName("description").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
        }
    }
}
