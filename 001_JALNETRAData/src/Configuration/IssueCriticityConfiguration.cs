/*
 * Maps the IssueCriticity lookup onto the issueCriticity table, in the domain schema by default.
 * It has the lookup shape shared with contract types and event triggers, with a title,
 * description, weight, display order, active flag, audit fields and two colours. It also adds a
 * three-character acronym. No relationships are configured in this file.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the lookup of issue severities that tests refer to.
    /// </summary>
    public class IssueCriticityConfiguration : EntityTypeConfiguration<IssueCriticity>
    {
        public IssueCriticityConfiguration() : this("domain") { }

        public IssueCriticityConfiguration(string schema)
        {
            ToTable(schema + ".issueCriticity");
            HasKey(x => x.Id);

            // The database generates the id on insert.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Title).HasColumnName("title").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Description).HasColumnName("description").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            // Fixed char(3), as the issueCriticityAcronym column of vwTestReleaseView.
            Property(x => x.Acronym).HasColumnName("acronym").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(3);
            // decimal(4,2), so a weight such as 2.5 is stored as 2.50, and nothing above 99.99
            // fits.
            Property(x => x.Weight).HasColumnName("weight").IsRequired().HasColumnType("decimal").HasPrecision(4, 2);
            // A required int, so each severity must be given a position for display.
            Property(x => x.DisplayOrder).HasColumnName("displayOrder").IsRequired().HasColumnType("int");
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
            // Both colour columns are required varchar(100), so a severity cannot be saved without
            // them.
            Property(x => x.BgColor).HasColumnName("bgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.ChartBgColor).HasColumnName("chartBgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
        }
    }
}
