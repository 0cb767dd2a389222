/*
 * Maps the PrioritizationScore entity onto a table, by default in the "domain" schema. Each row
 * describes a scoring criterion with a title, description, three-character acronym, weight,
 * display order, an active flag and create/disable audit fields. Score rows in the "demand" schema
 * reference this table through PrioritizationScoreId.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    public class PrioritizationScoreConfiguration : EntityTypeConfiguration<PrioritizationScore>
    {
        /// <summary>
        /// Unlike the other two mappings, the default schema here is "domain".
        /// </summary>
        public PrioritizationScoreConfiguration() : this("domain")
        {
        }

        public PrioritizationScoreConfiguration(string schema)
        {
            this.ToTable(schema + ".prioritizationScore");
            this.HasKey(x => x.Id);

            this.Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(x => x.Title).HasColumnName("title").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);

            this.Property(x => x.Description).HasColumnName("description").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);

            // char(3) is fixed length, so the database pads shorter acronyms with trailing spaces
            // when it stores them.
            this.Property(x => x.Acronym).HasColumnName("acronym").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(3);

            // decimal(5,2) allows weights from -999.99 to 999.99 with two decimal places.
            this.Property(x => x.Weight).HasColumnName("weight").IsRequired().HasColumnType("decimal").HasPrecision(5, 2);

            this.Property(x => x.DisplayOrder).HasColumnName("displayOrder").IsRequired().HasColumnType("int");

            // Active is a required single character, like the flag columns elsewhere, rather than
            // a bit column.
            this.Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);

            this.Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);

            this.Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");

            this.Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);

            this.Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
