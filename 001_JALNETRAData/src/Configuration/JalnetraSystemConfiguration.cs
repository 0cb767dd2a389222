/*
 * Maps JalnetraSystem to core.jalnetraSystem by default, with an identity key, a required name and
 * active flag, and an optional display order. It declares no relationships itself; the screen and
 * pivot source mappings attach their collections to this entity.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the application systems that own features, screens, groups and pivot sources. Not
    /// legacy.system, which is SystemEntity.
    /// </summary>
    public class JalnetraSystemConfiguration : EntityTypeConfiguration<JalnetraSystem>
    {
        public JalnetraSystemConfiguration() : this("core") { }

        public JalnetraSystemConfiguration(string schema)
        {
            ToTable(schema + ".jalnetraSystem");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // This column is nullable, so a system can have no display order, and code that sorts
            // on it must handle null.
            Property(x => x.DisplayOrder).HasColumnName("displayOrder").IsOptional().HasColumnType("int");
        }
    }
}
