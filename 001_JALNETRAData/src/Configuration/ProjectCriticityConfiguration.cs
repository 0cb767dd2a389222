/*
 * Maps the ProjectCriticity entity onto a projectCriticity table for Entity Framework 6, in
 * whatever schema the caller passes and "domain" otherwise. The parameterless constructor only
 * forwards to the schema constructor, so every table and column rule sits in one place.
 */
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Configuration
{
    public class ProjectCriticityConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<ProjectCriticity>
    {
        public ProjectCriticityConfiguration()
            : this("domain")
        {
        }

        public ProjectCriticityConfiguration(string schema)
        {
            // The schema is prefixed verbatim with a dot, so passing "audit" maps the entity to
            // audit.projectCriticity.
            ToTable(schema + ".projectCriticity");
            HasKey(x => x.Id);

            // Identity means the database assigns id on insert, and EF reads the generated value
            // back after SaveChanges.
            Property(x => x.Id).HasColumnName(@"id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(x => x.Title).HasColumnName(@"title").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Description).HasColumnName(@"description").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            // A fixed char(3) column pads shorter acronyms with trailing spaces, so "AB" is read
            // back as "AB ".
            Property(x => x.Acronym).HasColumnName(@"acronym").IsRequired().IsUnicode(false).IsFixedLength().HasColumnType("char").HasMaxLength(3);
            // Precision (4, 2) allows two digits on each side of the point, so weights run from
            // -99.99 to 99.99.
            Property(x => x.Weight).HasColumnName(@"weight").IsRequired().HasColumnType("decimal").HasPrecision(4, 2);
            Property(x => x.DisplayOrder).HasColumnName(@"displayOrder").IsRequired().HasColumnType("int");
            // Active is a single fixed character used as a flag rather than a bit column, and this
            // mapping does not limit which characters it may hold.
            Property(x => x.Active).HasColumnName(@"active").IsRequired().IsUnicode(false).IsFixedLength().HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName(@"createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName(@"createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName(@"disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DsabledAt).HasColumnName(@"dsabledAt").IsOptional().HasColumnType("datetime");
            Property(x => x.BgColor).HasColumnName(@"bgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.ChartBgColor).HasColumnName(@"chartBgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
        }
    }
}
