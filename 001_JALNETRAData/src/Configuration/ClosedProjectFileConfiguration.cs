using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the archive of deleted project files. Rows are copied from the live table when a file is
    /// deleted, Id included.
    /// </summary>
    public class ClosedProjectFileConfiguration : EntityTypeConfiguration<ClosedProjectFile>
    {
        public ClosedProjectFileConfiguration() : this("lob") { }

        public ClosedProjectFileConfiguration(string schema)
        {
            ToTable(schema + ".closedProjectFile");
            HasKey(x => x.Id);

            // Not identity: the archived row keeps the Id of the live row it was copied from.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // Plain int with no navigation: the owner lives in the other context.
            Property(x => x.ProjectId).HasColumnName("projectId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Description).HasColumnName("description").IsOptional().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.FileName).HasColumnName("fileName").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            Property(x => x.FileObject).HasColumnName("fileObject").IsRequired().HasColumnType("varbinary");
            Property(x => x.MimeType).HasColumnName("mimeType").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.OrderBy).HasColumnName("orderBy").IsOptional().HasColumnType("int");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
