/*
 * Configures Entity Framework's mapping of release contents to project.releaseContent, a join row
 * that adds creation and disable stamps to the release-step pair. Each row has two required links,
 * one to its project step and one to its release, and both of those list their rows through
 * ReleaseContent.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the link between a release and a project step; the pair of ids is the key.
    /// </summary>
    public class ReleaseContentConfiguration : EntityTypeConfiguration<ReleaseContent>
    {
        public ReleaseContentConfiguration() : this("project") { }

        public ReleaseContentConfiguration(string schema)
        {
            ToTable(schema + ".releaseContent");
            // The same step can belong to several releases, but only once to each; a repeated pair
            // is a key conflict.
            HasKey(x => new { x.ReleaseId, x.ProjectStepId });

            // Neither key part is generated; both come from the linked rows and must be set before
            // saving.
            Property(x => x.ReleaseId).HasColumnName("releaseId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.ProjectStepId).HasColumnName("projectStepId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            HasRequired(a => a.ProjectStep).WithMany(b => b.ReleaseContent).HasForeignKey(c => c.ProjectStepId);
            HasRequired(a => a.Release).WithMany(b => b.ReleaseContent).HasForeignKey(c => c.ReleaseId);
        }
    }
}
