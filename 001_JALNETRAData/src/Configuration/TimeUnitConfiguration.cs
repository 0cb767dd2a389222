/*
 * Maps the TimeUnit lookup entity onto domain.timeUnit for Entity Framework 6. Each unit has a
 * title, a description, a three-character acronym, a decimal weight, a display order, an active
 * flag and audit columns. The schema constructor does the work, and the default constructor only
 * supplies the schema.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;

namespace JALNETRA.Data.Configuration
{
    using System.Data.Entity;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Linq.Expressions;

    /// <summary>
	/// Represents the entity "TimeUnit"
	/// </summary>
    public class TimeUnitConfiguration : EntityTypeConfiguration<TimeUnit>
    {
        /// <summary>
        /// Chains to the schema constructor, so the default table name becomes "domain.timeUnit".
        /// </summary>
        public TimeUnitConfiguration()
            : this("domain")
        {
        }
    
        public TimeUnitConfiguration(string schema)
        {
            this.ToTable(schema + ".timeUnit");
            this.HasKey(x => x.Id);
            
			this.Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
			this.Property(x => x.Title).HasColumnName("title").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			// Unlike most text columns in these mappings, the description is required and given an
			// explicit limit of 4000.
			this.Property(x => x.Description).HasColumnName("description").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
			// A fixed-length char(3) column, so on SQL Server a shorter acronym such as "h" is
			// read back padded with spaces to three characters.
			this.Property(x => x.Acronym).HasColumnName("acronym").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(3);
			// Precision 4 with scale 2 allows values up to 99.99, such as 1.50.
			this.Property(x => x.Weight).HasColumnName("weight").IsRequired().HasColumnType("decimal").HasPrecision(4,2);
			this.Property(x => x.DisplayOrder).HasColumnName("displayOrder").IsRequired().HasColumnType("int");
			// The active flag is a required char(1) column rather than a bit.
			this.Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
			this.Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			this.Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
			this.Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			// Both the property and its column are spelled DsabledAt and dsabledAt, so LINQ
			// queries and raw SQL must use that exact spelling.
			this.Property(x => x.DsabledAt).HasColumnName("dsabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
