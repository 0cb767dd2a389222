/*
 * Configures Entity Framework's mapping of list values to core.staticDataValue: a generated id,
 * the owning list's id, a required name, an optional value, the default flag, an active flag and a
 * display position. Each value must belong to one StaticData list, which reaches its values
 * through StaticDataValue.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the values of a static data list.
    /// </summary>
    public class StaticDataValueConfiguration : EntityTypeConfiguration<StaticDataValue>
    {
        public StaticDataValueConfiguration() : this("core") { }

        public StaticDataValueConfiguration(string schema)
        {
            ToTable(schema + ".staticDataValue");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.StaticDataId).HasColumnName("staticDataId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // The stored value may be null even though the name is required; it can hold up to
            // 1000 characters.
            Property(x => x.Value).HasColumnName("value").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(1000);
            // Y/N flag marking the default value of the list.
            Property(x => x.DefaultVal).HasColumnName("defaultVal").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // Nothing in the mapping allows only one default per list or keeps display orders
            // unique.
            Property(x => x.DisplayOrder).HasColumnName("displayOrder").IsRequired().HasColumnType("int");

            HasRequired(a => a.StaticData).WithMany(b => b.StaticDataValue).HasForeignKey(c => c.StaticDataId);
        }
    }
}
