/*
 * Maps the FeatureTranslation entity onto a featureTranslation table for Entity Framework 6
 * code-first. It sets column names, SQL types, lengths and nullability, and adds two required
 * foreign-key links, to JalnetraLanguage and to Feature.
 */
using JALNETRA.Domain.Entities;

using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
  public class FeatureTranslationConfiguration : EntityTypeConfiguration<FeatureTranslation>
  {
    /// <summary>
    /// Delegates to the schema overload with "core", so by default the table resolves to
    /// core.featureTranslation.
    /// </summary>
    public FeatureTranslationConfiguration()
      : this("core")
    {
    }

    public FeatureTranslationConfiguration(string schema)
    {
      this.ToTable(schema + ".featureTranslation");
      // The key spans four columns, so two rows for the same feature and language can only coexist
      // if their name or title differ; Purpose is left out of the key and may be null.
      this.HasKey(x => new
      {
        FeatureId = x.FeatureId,
        JalnetraLanguageId = x.JalnetraLanguageId,
        Name = x.Name,
        Title = x.Title
      });
      this.Property(x => x.FeatureId).HasColumnName("featureId").IsRequired().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(300));
      this.Property(x => x.JalnetraLanguageId).HasColumnName("jalnetraLanguageId").IsRequired().HasColumnType("int");
      this.Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(300));
      this.Property(x => x.Title).HasColumnName("title").IsRequired().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(100));
      this.Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(300));
      this.HasRequired(a => a.JalnetraLanguage).WithMany(b => b.FeatureTranslation).HasForeignKey(c => c.JalnetraLanguageId);
      this.HasRequired(a => a.Feature).WithMany(b => b.FeatureTranslation).HasForeignKey(c => c.FeatureId);
    }
  }
}
