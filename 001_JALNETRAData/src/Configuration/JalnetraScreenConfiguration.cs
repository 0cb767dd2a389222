/*
 * Tells Entity Framework how JalnetraScreen rows are stored: the table, the key, the column names
 * and SQL types, and the required link to the owning system. The schema comes in through the
 * constructor, so the same mapping can be pointed at another schema.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the screens of a JalnetraSystem, to which users' saved screen filters belong.
    /// </summary>
    public class JalnetraScreenConfiguration : EntityTypeConfiguration<JalnetraScreen>
    {
        public JalnetraScreenConfiguration() : this("core") { }

        public JalnetraScreenConfiguration(string schema)
        {
            // The schema is joined to the table name with a dot, so the default constructor's
            // "core" gives core.jalnetraScreen.
            ToTable(schema + ".jalnetraScreen");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.JalnetraSystemId).HasColumnName("jalnetraSystemId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.NrOrder).HasColumnName("nrOrder").IsRequired().HasColumnType("int");

            // Every screen must point at an existing system, and that system's JalnetraScreen
            // collection lists its screens.
            HasRequired(a => a.JalnetraSystem).WithMany(b => b.JalnetraScreen).HasForeignKey(c => c.JalnetraSystemId);
        }
    }
}
