/*
 * Maps the join rows between screens and tables, and each row carries its own name, purpose,
 * active flag and order number. The database does not generate either id, and each id must match
 * an existing screen or table.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the link between a screen and a table; the pair of ids is the key.
    /// </summary>
    public class JalnetraScreenTableConfiguration : EntityTypeConfiguration<JalnetraScreenTable>
    {
        public JalnetraScreenTableConfiguration() : this("core") { }

        public JalnetraScreenTableConfiguration(string schema)
        {
            ToTable(schema + ".jalnetraScreenTable");
            // Key order is table id, then screen id. A screen can list a given table only once, so
            // a second row with the same pair conflicts with the first.
            HasKey(x => new { x.JalnetraTableId, x.JalnetraScreenId });

            // None on both key columns means the database generates nothing here, so the ids set
            // on the entity are written as they are.
            Property(x => x.JalnetraTableId).HasColumnName("jalnetraTableId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.JalnetraScreenId).HasColumnName("jalnetraScreenId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.NrOrder).HasColumnName("nrOrder").IsRequired().HasColumnType("int");

            HasRequired(a => a.JalnetraScreen).WithMany(b => b.JalnetraScreenTable).HasForeignKey(c => c.JalnetraScreenId);
            HasRequired(a => a.JalnetraTable).WithMany(b => b.JalnetraScreenTable).HasForeignKey(c => c.JalnetraTableId);
        }
    }
}
