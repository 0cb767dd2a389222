/*
 * Maps the link between a prioritization item and a system, in the demand schema by default, keyed
 * on the pair of ids. Besides audit columns for creation and disabling, each link carries a
 * one-character vendor backlog value and an optional vendor ticket reference.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALNETRA.Data.Configuration
{
    public class PrioritizationItemSystemConfiguration : EntityTypeConfiguration<PrioritizationItemSystem>
    {
        public PrioritizationItemSystemConfiguration() : this("demand") { }

        public PrioritizationItemSystemConfiguration(string schema)
        {
            ToTable(schema + ".prioritizationItemSystem");
            HasKey(x => new { x.PrioritizationItemId, x.SystemId });
            Property(x => x.PrioritizationItemId).HasColumnName("prioritizationItemId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.SystemId).HasColumnName("systemId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // IsVendorBacklog is stored as a required varchar of at most one character rather than
            // a boolean, so callers must supply a one-character string.
            Property(x => x.IsVendorBacklog).HasColumnName("isVendorBacklog").HasColumnType("varchar").IsRequired().HasMaxLength(1).IsUnicode(false);
            // The vendor ticket is optional text of up to 100 characters.
            Property(x => x.VendorTicketId).HasColumnName("vendorTicketId").HasColumnType("varchar").IsOptional().HasMaxLength(100).IsUnicode(false);
            Property(x => x.CreatedBy).HasColumnName("createdBy").HasColumnType("varchar").IsRequired().HasMaxLength(100).IsUnicode(false);
            Property(x => x.CreatedAt).HasColumnName("createdAt").HasColumnType("datetime").IsRequired();
            Property(x => x.DisabledBy).HasColumnName("disabledBy").HasColumnType("varchar").IsOptional().HasMaxLength(100).IsUnicode(false);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").HasColumnType("datetime").IsOptional();

            HasRequired(a => a.PrioritizationItem).WithMany(b => b.PrioritizationItemSystem).HasForeignKey(c => c.PrioritizationItemId);
            // Both relationships are required, so saving a link needs an existing item and system
            // whose ids match the key.
            HasRequired(a => a.SystemEntity).WithMany(b => b.PrioritizationItemSystem).HasForeignKey(c => c.SystemId);
        }
    }
}
