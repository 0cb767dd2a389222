/*
 * Maps EventStepTemplatePredecessor, a link row in the eventStepTemplatePredecessor table that
 * ties one template step to another. Each row holds two required foreign keys into
 * eventStepTemplate, an optional rationale, and the creation audit columns. It has no active or
 * disabled fields.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the predecessors of a template step. Both ids point at eventStepTemplate.
    /// </summary>
    public class EventStepTemplatePredecessorConfiguration : EntityTypeConfiguration<EventStepTemplatePredecessor>
    {
        public EventStepTemplatePredecessorConfiguration() : this("conman") { }

        public EventStepTemplatePredecessorConfiguration(string schema)
        {
            ToTable(schema + ".eventStepTemplatePredecessor");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.EventStepTemplateId).HasColumnName("eventStepTemplateId").IsRequired().HasColumnType("int");
            // Required, so a link row always names both steps.
            Property(x => x.EventStepTemplatePredecessorId).HasColumnName("eventStepTemplatePredecessorId").IsRequired().HasColumnType("int");
            // No HasMaxLength is set, so the rationale is an unbounded varchar.
            Property(x => x.Rationale).HasColumnName("rationale").IsOptional().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");

            // Two keys to the same table, each paired with its own collection on EventStepTemplate.
            HasRequired(a => a.EventStepTemplate).WithMany(b => b.EventStepTemplatePredecessor).HasForeignKey(c => c.EventStepTemplateId);
            // This end uses the EventStepTemplatePredecessor1 navigations on both sides, so Entity
            // Framework keeps it apart from the relationship above. For example, a row pairing
            // step 7 with step 5 stores 7 in eventStepTemplateId and 5 in
            // eventStepTemplatePredecessorId.
            HasRequired(a => a.EventStepTemplatePredecessor1).WithMany(b => b.EventStepTemplatePredecessor1).HasForeignKey(c => c.EventStepTemplatePredecessorId);
        }
    }
}
