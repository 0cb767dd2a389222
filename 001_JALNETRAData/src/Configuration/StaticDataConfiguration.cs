/*
 * Configures Entity Framework's mapping of static data lists to core.staticData: a generated id, a
 * required name, an optional purpose, an active flag and two optional text columns, one of up to
 * 1000 characters and one of up to 6000. The values of each list live in core.staticDataValue,
 * which links to this table from its side.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps named lookup lists whose values are stored as rows or read through DbQuery.
    /// </summary>
    public class StaticDataConfiguration : EntityTypeConfiguration<StaticData>
    {
        public StaticDataConfiguration() : this("core") { }

        public StaticDataConfiguration(string schema)
        {
            ToTable(schema + ".staticData");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(2000);
            // Active is the only status column here; the table has no creation or disable stamps.
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.DataSource).HasColumnName("dataSource").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(1000);
            Property(x => x.DbQuery).HasColumnName("dbQuery").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(6000);
        }
    }
}
