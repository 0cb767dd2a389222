/*
 * Maps the PrioritizationItemScore entity onto a table in the "demand" schema by default. Each row
 * links one prioritization item to one score and a project criticity, with an optional priority, a
 * rationale and create/disable audit columns. The relationships at the end make all three links
 * required.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    public class PrioritizationItemScoreConfiguration : EntityTypeConfiguration<PrioritizationItemScore>
    {
        /// <summary>
        /// The default schema is "demand", while the linked PrioritizationScore table defaults to
        /// "domain", so these rows point across schemas.
        /// </summary>
        public PrioritizationItemScoreConfiguration() : this("demand")
        {
        }

        public PrioritizationItemScoreConfiguration(string schema)
        {
            this.ToTable(schema + ".prioritizationItemScore");
            this.HasKey(x => x.Id);

            this.Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(x => x.PrioritizationItemId).HasColumnName("prioritizationItemId").IsRequired().HasColumnType("int");

            this.Property(x => x.PrioritizationScoreId).HasColumnName("prioritizationScoreId").IsRequired().HasColumnType("int");

            // The key is named NewProjectCriticityId but points to the ProjectCriticity navigation
            // declared at the end.
            this.Property(x => x.NewProjectCriticityId).HasColumnName("newProjectCriticityId").IsRequired().HasColumnType("int");

            this.Property(x => x.NewPriority).HasColumnName("newPriority").IsOptional().HasColumnType("int");

            // Rationale is limited to 2000 non-Unicode characters, and longer text is rejected
            // when saved.
            this.Property(x => x.Rationale).HasColumnName("rationale").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(2000);

            this.Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);

            this.Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");

            // DisabledBy and DisabledAt are both optional, and this mapping does not require one
            // to be set when the other is.
            this.Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);

            this.Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            this.HasRequired(a => a.PrioritizationItem).WithMany(b => b.PrioritizationItemScore).HasForeignKey(c => c.PrioritizationItemId);

            this.HasRequired(a => a.PrioritizationScore).WithMany(b => b.PrioritizationItemScore).HasForeignKey(c => c.PrioritizationScoreId);

            // The column newProjectCriticityId acts as the foreign key, so its value must match an
            // existing ProjectCriticity row.
            this.HasRequired(a => a.ProjectCriticity).WithMany(b => b.PrioritizationItemScore).HasForeignKey(c => c.NewProjectCriticityId);
        }
    }
}
