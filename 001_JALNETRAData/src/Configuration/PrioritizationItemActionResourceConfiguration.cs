/*
 * Maps PrioritizationItemActionResource in the demand schema. Each row records which user is
 * assigned to which prioritization item action, and who created the assignment and when. It has no
 * active or disabled columns.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the users assigned to a prioritization item action. The action id and user id form the
    /// key.
    /// </summary>
    public class PrioritizationItemActionResourceConfiguration : EntityTypeConfiguration<PrioritizationItemActionResource>
    {
        public PrioritizationItemActionResourceConfiguration() : this("demand") { }

        public PrioritizationItemActionResourceConfiguration(string schema)
        {
            ToTable(schema + ".prioritizationItemActionResource");
            // Resource holds the user id string. Together with the action id it forms the key, so
            // a user is assigned to a given action at most once.
            HasKey(x => new { x.PrioritizationItemActionId, x.Resource });

            Property(x => x.PrioritizationItemActionId).HasColumnName("prioritizationItemActionId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Resource).HasColumnName("resource").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");

            HasRequired(a => a.PrioritizationItemAction).WithMany(b => b.PrioritizationItemActionResource).HasForeignKey(c => c.PrioritizationItemActionId);
            // Resource is the foreign key to the system user. The user's collection is named
            // PrioritizationItemActionResource_Resource, which ties it to this Resource column.
            HasRequired(a => a.SystemUser_Resource).WithMany(b => b.PrioritizationItemActionResource_Resource).HasForeignKey(c => c.Resource);
        }
    }
}
