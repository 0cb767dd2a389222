/*
 * Maps the link entity that pairs an instance with a prioritization item, keyed on both ids, with
 * optional audit columns for creator and creation time. The table lives in the demand schema
 * unless another schema is passed in.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALNETRA.Data.Configuration
{
    public class PrioritizationItemCrossInstanceConfiguration : EntityTypeConfiguration<PrioritizationItemCrossInstance>
    {
        public PrioritizationItemCrossInstanceConfiguration() : this("demand") { }

        public PrioritizationItemCrossInstanceConfiguration(string schema)
        {
            ToTable(schema + ".prioritizationItemCrossInstance");
            HasKey(x => new { x.InstanceId, x.PrioritizationItemId });
            // The database does not generate key values here, so the caller must set both ids to
            // those of the instance and item being linked.
            Property(x => x.InstanceId).HasColumnName("instanceId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.PrioritizationItemId).HasColumnName("prioritizationItemId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.CreatedAt).HasColumnName("createdAt").HasColumnType("datetime").IsOptional();
            Property(x => x.CreatedBy).HasColumnName("createdBy").HasColumnType("varchar").IsOptional().HasMaxLength(100).IsUnicode(false);

            // Each link needs both an instance and an item, and the collections on those entities
            // expose their links.
            HasRequired(a => a.Instance).WithMany(b => b.PrioritizationItemCrossInstance).HasForeignKey(c => c.InstanceId);
            HasRequired(a => a.PrioritizationItem).WithMany(b => b.PrioritizationItemCrossInstance).HasForeignKey(c => c.PrioritizationItemId);
        }
    }
}
