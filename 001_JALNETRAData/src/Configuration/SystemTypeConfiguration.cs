/*
 * Maps the SystemType entity onto the systemType table for Entity Framework 6 Code First, under a
 * schema chosen at construction. Each property gets an explicit column name, SQL type, nullability
 * and length.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the system type lookup that legacy.system refers to through systemTypeId.
    /// </summary>
    public class SystemTypeConfiguration : EntityTypeConfiguration<SystemType>
    {
        /// <summary>
        /// The default schema is legacy, so the parameterless form maps legacy.systemType.
        /// </summary>
        public SystemTypeConfiguration() : this("legacy") { }

        public SystemTypeConfiguration(string schema)
        {
            ToTable(schema + ".systemType");
            HasKey(x => x.Id);

            // The database generates id on insert as an identity column.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Title).HasColumnName("title").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Description is required and allows up to 4000 non-Unicode characters, unlike the 100
            // allowed for Title.
            Property(x => x.Description).HasColumnName("description").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            // Active is stored as one fixed-length non-Unicode char.
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // CreatedAt is nullable on this entity, so both creation columns are optional here.
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsOptional().HasColumnType("datetime");
            // The disabling columns are optional, just like the creation columns above.
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
