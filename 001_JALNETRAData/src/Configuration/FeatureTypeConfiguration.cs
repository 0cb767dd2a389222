/*
 * Maps the FeatureType entity to a featureType table, with an identity integer key and two
 * required non-Unicode text columns.
 */
using JALNETRA.Domain.Entities;

using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
  public class FeatureTypeConfiguration : EntityTypeConfiguration<FeatureType>
  {
    public FeatureTypeConfiguration()
      : this("core")
    {
    }

    public FeatureTypeConfiguration(string schema)
    {
      this.ToTable(schema + ".featureType");
      this.HasKey(x => x.Id);
      // With identity generation the database assigns Id on insert, so a value set on a new entity
      // is not written.
      this.Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(new DatabaseGeneratedOption?(DatabaseGeneratedOption.Identity));
      this.Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(100));
      this.Property(x => x.Description).HasColumnName("description").IsRequired().IsUnicode(new bool?(false)).HasColumnType("varchar").HasMaxLength(new int?(500));
    }
  }
}
