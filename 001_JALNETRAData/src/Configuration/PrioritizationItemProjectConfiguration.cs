/*
 * Maps the table that links prioritization items to projects, in the demand schema by default.
 * Each row is one item and project pair with a required creator and creation time, and both ends
 * must exist.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALNETRA.Data.Configuration
{
    public class PrioritizationItemProjectConfiguration : EntityTypeConfiguration<PrioritizationItemProject>
    {
        public PrioritizationItemProjectConfiguration() : this("demand") { }

        public PrioritizationItemProjectConfiguration(string schema)
        {
            ToTable(schema + ".prioritizationItemProject");
            // The anonymous type gives the key order, item id first and then project id, and it
            // means one item can link to a given project at most once.
            HasKey(x => new { x.PrioritizationItemId, x.ProjectId });
            Property(x => x.PrioritizationItemId).HasColumnName("prioritizationItemId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.ProjectId).HasColumnName("projectId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // Unlike the area and instance links, the audit fields here are required and must be
            // set before saving.
            Property(x => x.CreatedBy).HasColumnName("createdBy").HasColumnType("varchar").IsRequired().HasMaxLength(100).IsUnicode(false);
            Property(x => x.CreatedAt).HasColumnName("createdAt").HasColumnType("datetime").IsRequired();

            HasRequired(a => a.PrioritizationItem).WithMany(b => b.PrioritizationItemProject).HasForeignKey(c => c.PrioritizationItemId);
            HasRequired(a => a.Project).WithMany(b => b.PrioritizationItemProject).HasForeignKey(c => c.ProjectId);
        }
    }
}
