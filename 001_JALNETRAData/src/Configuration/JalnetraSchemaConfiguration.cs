/*
 * Maps JalnetraSchema onto the jalnetraSchema table, in the core schema by default. It configures
 * an identity key, a name, an optional purpose, an active flag and a required sort order. No
 * relationship is declared in this file.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the metadata of database schemas, which group JalnetraTable rows.
    /// </summary>
    public class JalnetraSchemaConfiguration : EntityTypeConfiguration<JalnetraSchema>
    {
        public JalnetraSchemaConfiguration() : this("core") { }

        public JalnetraSchemaConfiguration(string schema)
        {
            ToTable(schema + ".jalnetraSchema");
            HasKey(x => x.Id);

            // Identity key assigned by the database on insert.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // NrOrder is a required int, so every schema entry must be saved with an ordering
            // value.
            Property(x => x.NrOrder).HasColumnName("nrOrder").IsRequired().HasColumnType("int");
        }
    }
}
