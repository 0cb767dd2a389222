/*
 * Maps the link entity that pairs an area with a prioritization item onto one table, with optional
 * columns for who created the pairing and when. The schema name is prefixed to the table name,
 * giving demand.prioritizationItemCrossArea when the parameterless constructor is used.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALNETRA.Data.Configuration
{
    public class PrioritizationItemCrossAreaConfiguration : EntityTypeConfiguration<PrioritizationItemCrossArea>
    {
        public PrioritizationItemCrossAreaConfiguration() : this("demand") { }

        public PrioritizationItemCrossAreaConfiguration(string schema)
        {
            ToTable(schema + ".prioritizationItemCrossArea");
            // The pair of ids is the key, so a given area can be linked to a given item at most
            // once.
            HasKey(x => new { x.AreaId, x.PrioritizationItemId });
            Property(x => x.AreaId).HasColumnName("areaId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.PrioritizationItemId).HasColumnName("prioritizationItemId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.CreatedBy).HasColumnName("createdBy").HasColumnType("varchar").IsOptional().HasMaxLength(100).IsUnicode(false);
            Property(x => x.CreatedAt).HasColumnName("createdAt").HasColumnType("datetime").IsOptional();

            // Both relationships are required, so each row must point at an existing area and an
            // existing item.
            HasRequired(a => a.Area).WithMany(b => b.PrioritizationItemCrossArea).HasForeignKey(c => c.AreaId);
            HasRequired(a => a.PrioritizationItem).WithMany(b => b.PrioritizationItemCrossArea).HasForeignKey(c => c.PrioritizationItemId);
        }
    }
}
