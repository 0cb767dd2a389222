/*
 * Configures Entity Framework's mapping of resource types to domain.resourceType: a generated id,
 * a required title and description, a weight, a display position, an active flag and creation and
 * disable stamps. No relationship is declared here, so links from other tables are configured on
 * their side.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the lookup of resource types, referenced by users and by step and item resources.
    /// </summary>
    public class ResourceTypeConfiguration : EntityTypeConfiguration<ResourceType>
    {
        public ResourceTypeConfiguration() : this("domain") { }

        public ResourceTypeConfiguration(string schema)
        {
            ToTable(schema + ".resourceType");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Title).HasColumnName("title").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Unlike most descriptions in these mappings, this one is required.
            Property(x => x.Description).HasColumnName("description").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            // decimal(4,2) allows two digits before the point and two after, so the largest weight
            // is 99.99 and 1.5 is stored as 1.50.
            Property(x => x.Weight).HasColumnName("weight").IsRequired().HasColumnType("decimal").HasPrecision(4, 2);
            Property(x => x.DisplayOrder).HasColumnName("displayOrder").IsRequired().HasColumnType("int");
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // The column is named createdAt, as in the legacy tables, not creationAt.
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Spelled "dsabledAt", as the property.
            Property(x => x.DsabledAt).HasColumnName("dsabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
