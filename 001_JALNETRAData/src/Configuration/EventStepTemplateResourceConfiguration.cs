/*
 * Maps EventStepTemplateResource, a join row in the eventStepTemplateResource table that links one
 * template step to one SystemUser. Both links are required, so a row cannot be saved unless its
 * step id and user id are set.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the users assigned to a template step.
    /// </summary>
    public class EventStepTemplateResourceConfiguration : EntityTypeConfiguration<EventStepTemplateResource>
    {
        public EventStepTemplateResourceConfiguration() : this("conman") { }

        public EventStepTemplateResourceConfiguration(string schema)
        {
            ToTable(schema + ".eventStepTemplateResource");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.EventStepTemplateId).HasColumnName("eventStepTemplateId").IsRequired().HasColumnType("int");
            // A varchar(100) string rather than an int, because it must match the string key of
            // the SystemUser that the relationship below points at.
            Property(x => x.ResourceId).HasColumnName("resourceId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");

            HasRequired(a => a.EventStepTemplate).WithMany(b => b.EventStepTemplateResource).HasForeignKey(c => c.EventStepTemplateId);
            // The SystemUser side keeps the rows that point at it in the
            // EventStepTemplateResource_ResourceId collection.
            HasRequired(a => a.SystemUser_Resource).WithMany(b => b.EventStepTemplateResource_ResourceId).HasForeignKey(c => c.ResourceId);
        }
    }
}
