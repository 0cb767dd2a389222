/*
 * Maps the ProjectStatus lookup entity onto a table in the "domain" schema by default; Project
 * refers to it through a required foreign key. The parameterless constructor supplies the schema,
 * and the schema constructor sets each column's name, SQL type, length and nullability.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Configuration
{
    public class ProjectStatusConfiguration : EntityTypeConfiguration<ProjectStatus>
    {
        public ProjectStatusConfiguration()
            : this("domain")
        {
        }

        public ProjectStatusConfiguration(string schema)
        {
            // With the default schema the table name becomes "domain.projectStatus".
            ToTable(schema + ".projectStatus");
            HasKey(x => x.Id);

            // The database generates Id on insert, and EF reads the value back after SaveChanges.
            Property(x => x.Id)
                .HasColumnName(@"id")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Title)
                .HasColumnName(@"title")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.Description)
                .HasColumnName(@"description")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(4000);
            // Weight is decimal(4,2), so it ranges up to 99.99 with two decimal places; for
            // example, 2 is stored as 2.00.
            Property(x => x.Weight)
                .HasColumnName(@"weight")
                .IsRequired()
                .HasColumnType("decimal")
                .HasPrecision(4, 2);
            Property(x => x.DisplayOrder)
                .HasColumnName(@"displayOrder")
                .IsRequired()
                .HasColumnType("int");
            // Active is a single fixed-length character rather than a bit, so readers compare
            // characters, not booleans.
            Property(x => x.Active)
                .HasColumnName(@"active")
                .IsRequired()
                .HasColumnType("char")
                .IsFixedLength()
                .IsUnicode(false)
                .HasMaxLength(1);
            Property(x => x.CreatedBy)
                .HasColumnName(@"createdBy")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.CreatedAt)
                .HasColumnName(@"createdAt")
                .IsRequired()
                .HasColumnType("datetime");
            // DisabledBy and DisabledAt are both optional, so a row saved without them is still
            // valid.
            Property(x => x.DisabledBy)
                .HasColumnName(@"disabledBy")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.DisabledAt)
                .HasColumnName(@"disabledAt")
                .IsOptional()
                .HasColumnType("datetime");
            Property(x => x.BgColor)
                .HasColumnName(@"bgColor")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.ChartBgColor)
                .HasColumnName(@"chartBgColor")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
        }
    }
}
