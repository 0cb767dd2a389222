/*
 * Maps named project baselines into the project schema by default. Each row belongs to one
 * required project and records a snapshot time, a name, an optional rationale, and audit columns
 * for creation and disabling. The id is generated by the database.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALNETRA.Data.Configuration
{
    public class ProjectBaselineConfiguration : EntityTypeConfiguration<ProjectBaseline>
    {
        public ProjectBaselineConfiguration() : this("project") { }

        public ProjectBaselineConfiguration(string schema)
        {
            ToTable(schema + ".projectBaseline");
            HasKey(x => x.Id);
            Property(x => x.Id).HasColumnName("id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ProjectId).HasColumnName("projectId").HasColumnType("int").IsRequired();
            // SnapshotTime is a separate required column from the creation time, so the two values
            // can differ.
            Property(x => x.SnapshotTime).HasColumnName("snapshotTime").HasColumnType("datetime").IsRequired();
            Property(x => x.Name).HasColumnName("name").HasColumnType("varchar").IsRequired().HasMaxLength(100).IsUnicode(false);
            Property(x => x.Rationale).HasColumnName("rationale").HasColumnType("varchar").IsOptional().IsUnicode(false);
            Property(x => x.CreatedBy).HasColumnName("createdBy").HasColumnType("varchar").IsRequired().HasMaxLength(100).IsUnicode(false);
            // Here the property and column are CreationAt and creationAt, not CreatedAt as in the
            // other entities of this set.
            Property(x => x.CreationAt).HasColumnName("creationAt").HasColumnType("datetime").IsRequired();
            Property(x => x.DisabledBy).HasColumnName("disabledBy").HasColumnType("varchar").IsOptional().HasMaxLength(100).IsUnicode(false);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").HasColumnType("datetime").IsOptional();

            // Each baseline must belong to an existing project, and Project.ProjectBaseline lists
            // them.
            HasRequired(a => a.Project).WithMany(b => b.ProjectBaseline).HasForeignKey(c => c.ProjectId);
        }
    }
}
