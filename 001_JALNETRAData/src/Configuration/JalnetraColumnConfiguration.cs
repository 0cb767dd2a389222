/*
 * Maps JalnetraColumn onto the jalnetraColumn table, in the core schema by default. Each row
 * describes one column of a JalnetraTable, to which it is bound by a required foreign key. It
 * records the name, purpose, active flag, a data type and length as ints, a default value, a
 * required marker and a sort order.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the metadata of the columns of a JalnetraTable.
    /// </summary>
    public class JalnetraColumnConfiguration : EntityTypeConfiguration<JalnetraColumn>
    {
        public JalnetraColumnConfiguration() : this("core") { }

        public JalnetraColumnConfiguration(string schema)
        {
            ToTable(schema + ".jalnetraColumn");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // A required int that backs the JalnetraTable relationship at the end of the
            // constructor.
            Property(x => x.JalnetraTableId).HasColumnName("jalnetraTableId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // DataType is a nullable int, so a column entry can be saved without a type.
            Property(x => x.DataType).HasColumnName("dataType").IsOptional().HasColumnType("int");
            // Spelled "dataLenght", as in questionaireItem.
            Property(x => x.DataLenght).HasColumnName("dataLenght").IsOptional().HasColumnType("int");
            // The default value is kept as text of up to 1000 characters, whatever the data type.
            Property(x => x.DefaultVal).HasColumnName("defaultVal").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(1000);
            // An int here, unlike the char(1) flag of questionaireItem.
            Property(x => x.Required).HasColumnName("required").IsOptional().HasColumnType("int");
            // NrOrder is required and gives each column its position within its table.
            Property(x => x.NrOrder).HasColumnName("nrOrder").IsRequired().HasColumnType("int");

            // Required, so a column cannot be saved without its table.
            // JalnetraTable.JalnetraColumn lists the columns of each table.
            HasRequired(a => a.JalnetraTable).WithMany(b => b.JalnetraColumn).HasForeignKey(c => c.JalnetraTableId);
        }
    }
}
