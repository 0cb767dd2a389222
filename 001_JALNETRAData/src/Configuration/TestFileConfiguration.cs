/*
 * Maps the TestFile entity onto a table for Entity Framework 6; the default schema gives
 * lob.testFile. Each row holds one stored file as binary, with its display name, file name, MIME
 * type, optional sort position and audit columns.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;

namespace JALNETRA.Data.Configuration
{
    using System.Data.Entity;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Linq;
	using System.Linq.Expressions;

    public class TestFileConfiguration : EntityTypeConfiguration<TestFile>
    {
        /// <summary>
        /// The default schema here is "lob", unlike "project" for Test, so file rows are kept apart
        /// from the test rows.
        /// </summary>
        public TestFileConfiguration()
            : this("lob")
        {
        }
    
        public TestFileConfiguration(string schema)
        {
            this.ToTable(schema + ".testFile");
            this.HasKey(x => x.Id);
            
			this.Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
			// TestId is a required plain int column; this class binds no navigation property or
			// relationship to it.
			this.Property(x => x.TestId).HasColumnName("testId").IsRequired().HasColumnType("int");
			this.Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			this.Property(x => x.Description).HasColumnName("description").IsOptional().IsUnicode(false).HasColumnType("varchar");
			this.Property(x => x.FileName).HasColumnName("fileName").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
			// The whole file sits in a varbinary column with no set length, so EF loads all its
			// bytes each time a TestFile row is materialized.
			this.Property(x => x.FileObject).HasColumnName("fileObject").IsRequired().HasColumnType("varbinary");
			this.Property(x => x.MimeType).HasColumnName("mimeType").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			// OrderBy is nullable, so any code that sorts by it has to handle rows that have no
			// value.
			this.Property(x => x.OrderBy).HasColumnName("orderBy").IsOptional().HasColumnType("int");
			this.Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			this.Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
			this.Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			this.Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
