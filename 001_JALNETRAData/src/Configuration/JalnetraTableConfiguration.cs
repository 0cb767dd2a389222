/*
 * Maps JalnetraTable rows. Each row belongs to one schema record through JalnetraSchemaId and
 * carries a name, purpose, active flag and order number. The database generates the key on insert.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the metadata of database tables; questionnaires and their answers name the table they
    /// belong to through jalnetraTableId.
    /// </summary>
    public class JalnetraTableConfiguration : EntityTypeConfiguration<JalnetraTable>
    {
        public JalnetraTableConfiguration() : this("core") { }

        public JalnetraTableConfiguration(string schema)
        {
            ToTable(schema + ".jalnetraTable");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // This column is required: a table row cannot be saved without an existing schema
            // record, which lists its tables in the JalnetraTable collection.
            Property(x => x.JalnetraSchemaId).HasColumnName("jalnetraSchemaId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // NrOrder is a required int, unlike the nullable display order of jalnetraSystem, so
            // every table has an order value.
            Property(x => x.NrOrder).HasColumnName("nrOrder").IsRequired().HasColumnType("int");

            HasRequired(a => a.JalnetraSchema).WithMany(b => b.JalnetraTable).HasForeignKey(c => c.JalnetraSchemaId);
        }
    }
}
