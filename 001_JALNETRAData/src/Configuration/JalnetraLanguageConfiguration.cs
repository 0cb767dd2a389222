/*
 * Maps JalnetraLanguage onto the jalnetraLanguage table, in the core schema by default. It
 * configures only an identity key, a required name of up to 100 characters and a required
 * one-character active flag, with no relationships.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the languages used by feature and static data translations.
    /// </summary>
    public class JalnetraLanguageConfiguration : EntityTypeConfiguration<JalnetraLanguage>
    {
        public JalnetraLanguageConfiguration() : this("core") { }

        public JalnetraLanguageConfiguration(string schema)
        {
            ToTable(schema + ".jalnetraLanguage");
            HasKey(x => x.Id);

            // Identity, so the database assigns each language its id.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
        }
    }
}
