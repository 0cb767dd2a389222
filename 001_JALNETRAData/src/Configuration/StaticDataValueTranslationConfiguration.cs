/*
 * Configures Entity Framework's mapping of translations to core.staticDataValueTranslation, keyed
 * by the value's id and the language's id, with only the translated name besides. Two required
 * links tie each row to its StaticDataValue and to a JalnetraLanguage, and each of those lists its
 * translations through StaticDataValueTranslation.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the translated names of static data values, one per value and language.
    /// </summary>
    public class StaticDataValueTranslationConfiguration : EntityTypeConfiguration<StaticDataValueTranslation>
    {
        public StaticDataValueTranslationConfiguration() : this("core") { }

        public StaticDataValueTranslationConfiguration(string schema)
        {
            ToTable(schema + ".staticDataValueTranslation");
            HasKey(x => new { x.StaticDataValueId, x.JalnetraLanguageId });

            // The caller supplies both key parts, taken from the value and language rows; a second
            // translation for the same pair is a key conflict.
            Property(x => x.StaticDataValueId).HasColumnName("staticDataValueId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.JalnetraLanguageId).HasColumnName("jalnetraLanguageId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);

            HasRequired(a => a.StaticDataValue).WithMany(b => b.StaticDataValueTranslation).HasForeignKey(c => c.StaticDataValueId);
            HasRequired(a => a.JalnetraLanguage).WithMany(b => b.StaticDataValueTranslation).HasForeignKey(c => c.JalnetraLanguageId);
        }
    }
}
