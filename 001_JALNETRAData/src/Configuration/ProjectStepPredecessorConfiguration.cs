/*
 * Maps ProjectStepPredecessor to project.projectStepPredecessor. Each edge also carries a trigger
 * kind, an optional rationale and audit columns. All four id columns are required foreign keys.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the dependency edges between two steps of one project.
    /// </summary>
    public class ProjectStepPredecessorConfiguration : EntityTypeConfiguration<ProjectStepPredecessor>
    {
        public ProjectStepPredecessorConfiguration() : this("project") { }

        public ProjectStepPredecessorConfiguration(string schema)
        {
            ToTable(schema + ".projectStepPredecessor");
            // The key is the edge's own identity id, not the step pair, so the mapping does not
            // stop the same pair of steps from being linked twice.
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ProjectStepId).HasColumnName("projectStepId").IsRequired().HasColumnType("int");
            // ProjectId is stored on the edge as well as being reachable through either step. The
            // mapping does not check that both steps belong to that project.
            Property(x => x.ProjectId).HasColumnName("projectId").IsRequired().HasColumnType("int");
            // Despite its name, ProjectStepPredecessorId holds the id of the predecessor step, not
            // of another edge row.
            Property(x => x.ProjectStepPredecessorId).HasColumnName("projectStepPredecessorId").IsRequired().HasColumnType("int");
            Property(x => x.ProjectStepTrigger).HasColumnName("projectStepTrigger").IsRequired().HasColumnType("int");
            // No length is set for the rationale.
            Property(x => x.Rationale).HasColumnName("rationale").IsOptional().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // An edge cannot be saved without an existing project, which lists its edges in
            // ProjectStepPredecessor.
            HasRequired(a => a.Project).WithMany(b => b.ProjectStepPredecessor).HasForeignKey(c => c.ProjectId);
            // Two links to ProjectStep: the dependent step and its predecessor, each with its own
            // collection on the step.
            HasRequired(a => a.ProjectStep_ProjectStepId).WithMany(b => b.ProjectStepPredecessor_ProjectStepId).HasForeignKey(c => c.ProjectStepId);
            HasRequired(a => a.ProjectStep_ProjectStepPredecessorId).WithMany(b => b.ProjectStepPredecessor_ProjectStepPredecessorId).HasForeignKey(c => c.ProjectStepPredecessorId);
            // The int property ProjectStepTrigger is the foreign key to the trigger lookup.
            HasRequired(a => a.ProjectStepTrigger_ProjectStepTrigger).WithMany(b => b.ProjectStepPredecessor).HasForeignKey(c => c.ProjectStepTrigger);
        }
    }
}
