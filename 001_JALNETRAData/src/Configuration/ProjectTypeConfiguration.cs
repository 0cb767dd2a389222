/*
 * Maps the ProjectType entity onto a projectType table for Entity Framework 6, in the schema given
 * to the constructor or "domain" by default. Its columns mirror the criticity mapping, except that
 * there is no acronym and weights have one more integer digit.
 */
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Configuration
{
    public class ProjectTypeConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<ProjectType>
    {
        public ProjectTypeConfiguration()
            : this("domain")
        {
        }

        public ProjectTypeConfiguration(string schema)
        {
            ToTable(schema + ".projectType");
            HasKey(x => x.Id);

            // The database generates id on insert, so a value set in code is not written.
            Property(x => x.Id).HasColumnName(@"id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(x => x.Title).HasColumnName(@"title").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Description).HasColumnName(@"description").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            // Precision (5, 2) leaves three digits before the point, so a weight of 123.45 fits
            // while 1234.5 is out of range.
            Property(x => x.Weight).HasColumnName(@"weight").IsRequired().HasColumnType("decimal").HasPrecision(5, 2);
            Property(x => x.DisplayOrder).HasColumnName(@"displayOrder").IsRequired().HasColumnType("int");
            // Active is a one-character fixed flag, not a bit, and this mapping does not limit
            // which characters it may hold.
            Property(x => x.Active).HasColumnName(@"active").IsRequired().IsUnicode(false).IsFixedLength().HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName(@"createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName(@"createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName(@"disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName(@"disabledAt").IsOptional().HasColumnType("datetime");
            Property(x => x.BgColor).HasColumnName(@"bgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.ChartBgColor).HasColumnName(@"chartBgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
        }
    }
}
