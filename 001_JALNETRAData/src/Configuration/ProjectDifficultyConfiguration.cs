/*
 * Maps the ProjectDifficulty lookup entity onto a table in the "domain" schema by default; Project
 * refers to it through a required foreign key. The parameterless constructor supplies the schema,
 * and the other constructor holds all the mapping, setting each column's name, SQL type, length
 * and nullability.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Configuration
{
    public class ProjectDifficultyConfiguration : EntityTypeConfiguration<ProjectDifficulty>
    {
        public ProjectDifficultyConfiguration()
            : this("domain")
        {
        }

        public ProjectDifficultyConfiguration(string schema)
        {
            // With the default schema the table name becomes "domain.projectDifficulty".
            ToTable(schema + ".projectDifficulty");
            HasKey(x => x.Id);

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
            // Acronym is fixed-length char(3). SQL Server pads shorter values with trailing
            // spaces, so a two-letter acronym reads back with a trailing space.
            Property(x => x.Acronym)
                .HasColumnName(@"acronym")
                .IsRequired()
                .HasColumnType("char")
                .IsFixedLength()
                .IsUnicode(false)
                .HasMaxLength(3);
            // Weight is decimal(4,2), holding values up to 99.99 with two decimal places; for
            // example, 1.5 is stored as 1.50.
            Property(x => x.Weight)
                .HasColumnName(@"weight")
                .IsRequired()
                .HasColumnType("decimal")
                .HasPrecision(4, 2);
            Property(x => x.DisplayOrder)
                .HasColumnName(@"displayOrder")
                .IsRequired()
                .HasColumnType("int");
            // Active is stored as a single fixed-length character, not a bit, so code reading it
            // compares characters rather than booleans.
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
            Property(x => x.DisabledBy)
                .HasColumnName(@"disabledBy")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            // The DsabledAt property and the dsabledAt column are paired by these exact names, so
            // renaming either one alone breaks the mapping.
            Property(x => x.DsabledAt)
                .HasColumnName(@"dsabledAt")
                .IsOptional()
                .HasColumnType("datetime");
            // Both colour columns are required, so every difficulty row must carry a value for
            // each.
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
