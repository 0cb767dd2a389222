/*
 * Maps the SystemProfile entity onto the systemProfile table for Entity Framework 6 Code First,
 * under a schema chosen at construction. Each property gets an explicit column name, SQL type,
 * nullability and length, and all text is stored as non-Unicode varchar or char.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps profiles. Their links to groups (core.profileGroup) and users (core.systemUserProfile)
    /// are configured in SystemGroupConfiguration and SystemUserConfiguration.
    /// </summary>
    public class SystemProfileConfiguration : EntityTypeConfiguration<SystemProfile>
    {
        /// <summary>
        /// With no argument, the mapping targets core.systemProfile.
        /// </summary>
        public SystemProfileConfiguration() : this("core") { }

        public SystemProfileConfiguration(string schema)
        {
            ToTable(schema + ".systemProfile");
            HasKey(x => x.Id);

            // Identity makes the database assign id on insert, and EF reads the new value back
            // after saving.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            // Active is a single fixed-length non-Unicode character, not a bit column.
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            // Both disabling columns are optional, so either may be null on a stored profile.
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
