/*
 * Maps files attached to a prioritization item into the lob schema by default. Each row holds the
 * file bytes, its MIME type, a display name, a description, an optional sort position, and audit
 * columns for creation and disabling. Unlike the link tables, this table uses a single key that
 * the database generates.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALNETRA.Data.Configuration
{
    public class PrioritizationItemFileConfiguration : EntityTypeConfiguration<PrioritizationItemFile>
    {
        public PrioritizationItemFileConfiguration() : this("lob") { }

        public PrioritizationItemFileConfiguration(string schema)
        {
            ToTable(schema + ".prioritizationItemFile");
            HasKey(x => x.Id);
            // Identity means the database assigns the id on insert, and EF reads the new value
            // back into the entity after saving.
            Property(x => x.Id).HasColumnName("id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PrioritizationItemId).HasColumnName("prioritizationItemId").HasColumnType("int").IsRequired();
            Property(x => x.Name).HasColumnName("name").HasColumnType("varchar").IsRequired().HasMaxLength(100).IsUnicode(false);
            // No maximum length is set, so this mapping does not cap the description.
            Property(x => x.Description).HasColumnName("description").HasColumnType("varchar").IsOptional().IsUnicode(false);
            Property(x => x.FileName).HasColumnName("fileName").HasColumnType("varchar").IsRequired().HasMaxLength(200).IsUnicode(false);
            // The whole file content is held in this required binary column, so an entity with a
            // null FileObject fails validation on save.
            Property(x => x.FileObject).HasColumnName("fileObject").HasColumnType("varbinary").IsRequired();
            Property(x => x.MimeType).HasColumnName("mimeType").HasColumnType("varchar").IsRequired().HasMaxLength(100).IsUnicode(false);
            Property(x => x.OrderBy).HasColumnName("orderBy").HasColumnType("int").IsOptional();
            Property(x => x.CreatedBy).HasColumnName("createdBy").HasColumnType("varchar").IsRequired().HasMaxLength(100).IsUnicode(false);
            Property(x => x.CreatedAt).HasColumnName("createdAt").HasColumnType("datetime").IsRequired();
            // DisabledBy and DisabledAt are both nullable, and this mapping does not require them
            // to be set together.
            Property(x => x.DisabledBy).HasColumnName("disabledBy").HasColumnType("varchar").IsOptional().HasMaxLength(100).IsUnicode(false);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").HasColumnType("datetime").IsOptional();
        }
    }
}
