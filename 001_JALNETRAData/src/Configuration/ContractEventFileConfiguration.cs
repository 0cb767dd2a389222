/*
 * Maps ContractEventFile to lob.contractEventFile by default. Each attachment's bytes are stored
 * alongside its name, file name, MIME type, optional sort position and audit columns. Only columns
 * are mapped, with no relationships.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps contract event attachments, file bytes included. Registered in both contexts with the
    /// same table, so both databases need lob.contractEventFile.
    /// </summary>
    public class ContractEventFileConfiguration : EntityTypeConfiguration<ContractEventFile>
    {
        /// <summary>
        /// Supplies the "lob" schema to the other constructor.
        /// </summary>
        public ContractEventFileConfiguration() : this("lob") { }

        public ContractEventFileConfiguration(string schema)
        {
            ToTable(schema + ".contractEventFile");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Plain int with no navigation, so no relationship is configured and the mapping is the
            // same in both contexts.
            Property(x => x.ContractEventId).HasColumnName("contractEventId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Optional, and no maximum length is set for the description, only the varchar type.
            Property(x => x.Description).HasColumnName("description").IsOptional().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.FileName).HasColumnName("fileName").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            // Loading a ContractEventFile entity reads this whole byte array into memory, because
            // Entity Framework materializes every mapped column; projecting only the other columns
            // avoids that.
            Property(x => x.FileObject).HasColumnName("fileObject").IsRequired().HasColumnType("varbinary");
            Property(x => x.MimeType).HasColumnName("mimeType").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // An optional int, so null is allowed when no sort position is given.
            Property(x => x.OrderBy).HasColumnName("orderBy").IsOptional().HasColumnType("int");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
