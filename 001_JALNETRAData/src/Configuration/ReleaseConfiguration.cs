/*
 * Configures Entity Framework's mapping of releases to project.release. Each release belongs to
 * one project and carries one status, both required links declared at the end. The columns between
 * them hold the tag, title, description, SendEmail and EmailContent, release date, CvcBranchId and
 * CvcTagId, and three pairs of who-and-when stamps for creation, closing and disabling.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the software releases of a project, which group step contents and tests.
    /// </summary>
    public class ReleaseConfiguration : EntityTypeConfiguration<Release>
    {
        /// <summary>
        /// Releases default to the project schema, unlike the questionnaire tables, which default
        /// to core.
        /// </summary>
        public ReleaseConfiguration() : this("project") { }

        public ReleaseConfiguration(string schema)
        {
            ToTable(schema + ".release");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ProjectId).HasColumnName("projectId").IsRequired().HasColumnType("int");
            Property(x => x.ProjectReleaseStatusId).HasColumnName("projectReleaseStatusId").IsRequired().HasColumnType("int");
            Property(x => x.ReleaseTag).HasColumnName("releaseTag").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Title).HasColumnName("title").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Description).HasColumnName("description").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            // One fixed character; EmailContent beside it stays optional, so the mapping does not
            // tie the two together.
            Property(x => x.SendEmail).HasColumnName("sendEmail").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // No maximum length is given here, unlike every other text column of this table.
            Property(x => x.EmailContent).HasColumnName("emailContent").IsOptional().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.ReleaseDate).HasColumnName("releaseDate").IsRequired().HasColumnType("datetime");
            Property(x => x.CvcBranchId).HasColumnName("cvcBranchId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CvcTagId).HasColumnName("cvcTagId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            // Closing and disabling each use an optional who-and-when pair; the mapping does not
            // require both halves of a pair to be set together.
            Property(x => x.ClosedBy).HasColumnName("closedBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.ClosedAt).HasColumnName("closedAt").IsOptional().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // Both links are required, so ProjectId and ProjectReleaseStatusId must each be set.
            HasRequired(a => a.Project).WithMany(b => b.Release).HasForeignKey(c => c.ProjectId);
            // The status navigation is keyed by ProjectReleaseStatusId.
            HasRequired(a => a.ProjectStatus).WithMany(b => b.Release).HasForeignKey(c => c.ProjectReleaseStatusId);
        }
    }
}
