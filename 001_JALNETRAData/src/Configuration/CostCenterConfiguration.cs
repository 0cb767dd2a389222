/*
 * Maps the CostCenter entity onto the costCenter table, in the budget schema by default. Unlike
 * the integer-keyed lookups, its key is a string that the caller supplies. Only scalar columns are
 * configured here, with no relationships.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps cost centres, keyed by a string code; every costCenterId column elsewhere is
    /// varchar(20).
    /// </summary>
    public class CostCenterConfiguration : EntityTypeConfiguration<CostCenter>
    {
        /// <summary>
        /// Passing another name to the second constructor moves the table, for example to
        /// test.costCenter.
        /// </summary>
        public CostCenterConfiguration() : this("budget") { }

        public CostCenterConfiguration(string schema)
        {
            ToTable(schema + ".costCenter");
            HasKey(x => x.Id);

            // DatabaseGeneratedOption.None means the database generates nothing, so the code must
            // be set before insert. As varchar(20), it holds at most 20 single-byte characters.
            Property(x => x.Id).HasColumnName("id").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // No navigation for the parent, so no relationship is configured for it.
            Property(x => x.ParentId).HasColumnName("parentId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);
            // Name is required and capped at 200 characters, while purpose is nullable with a
            // 500-character cap.
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
